/*
 * Holds a list item for a milking point with an assigned cow, copying its id, point number as
 * text, cow number and a prevent-milking flag from the header model at construction. The flag is
 * true only when the point's effect on station is prevent milking, and it drives the list filter.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Parlors;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Terminal.AllMilkingPoints
{
    [Versioning(ViewModelType.PairedMilkingPointItemViewModel, "1.0")]
    public class PairedMilkingPointItemViewModel : MvxNotifyPropertyChanged
    {
        public PairedMilkingPointItemViewModel(MilkingPointHeaderModel milkingPointHeaderModel)
        {
            Id = milkingPointHeaderModel.Id;
            // Converted to a string here, while the non-paired item keeps the number as an int.
            Address = milkingPointHeaderModel.MPNumber.ToString();
            CowNumber = milkingPointHeaderModel.AssignedCowNumber;
            PreventMilking = milkingPointHeaderModel.EffectOnStation == EffectOnStation.PreventMilking;
        }
        
        public int Id { get; }
        public string Address { get; }
        public string CowNumber { get; }
        public bool PreventMilking { get; }
    }
}
