using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Assigns the read flex tag to an animal picked by id.
    /// </summary>
    public class WandAssignFlexTagDialog : WandAssignTagBaseDialog<WandAssignFlexTagViewModel>
    {
        protected override int ResId => Resource.Layout.wand_assign_flex_tag_dialog;
    }
}
