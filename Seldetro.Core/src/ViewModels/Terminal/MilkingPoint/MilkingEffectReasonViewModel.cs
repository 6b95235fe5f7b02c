/*
 * Common base for the header and item rows of the milking-effect reason list, holding a read-only
 * name set once at construction.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Terminal.MilkingPoint
{
    [Versioning(ViewModelType.MilkingEffectReasonViewModel, "1.0")]
    public abstract class MilkingEffectReasonViewModel : MvxNotifyPropertyChanged
    {
        protected MilkingEffectReasonViewModel(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
