/*
 * A plain entry in the milking-effect reason list; it passes the name to the base and adds nothing
 * else.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;

namespace Seldetro.Core.ViewModels.Terminal.MilkingPoint
{
    [Versioning(ViewModelType.MilkingEffectReasonItemViewModel, "1.0")]
    public class MilkingEffectReasonItemViewModel : MilkingEffectReasonViewModel
    {
        public MilkingEffectReasonItemViewModel(string name) : base(name)
        {
        }
    }
}
