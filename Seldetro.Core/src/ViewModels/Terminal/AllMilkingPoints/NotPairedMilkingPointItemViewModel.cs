/*
 * Holds a list item for a milking point with no assigned cow: the point's id and its point number
 * as the address, both read once from the header model and never changed.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Parlors;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Terminal.AllMilkingPoints
{
    [Versioning(ViewModelType.NotPairedMilkingPointItemViewModel, "1.0")]
    public class NotPairedMilkingPointItemViewModel : MvxNotifyPropertyChanged
    {
        public NotPairedMilkingPointItemViewModel(MilkingPointHeaderModel milkingPointHeaderModel)
        {
            Id = milkingPointHeaderModel.Id;
            Address = milkingPointHeaderModel.MPNumber;
        }
        
        public int Id { get; }
        public int Address { get; }
    }
}
