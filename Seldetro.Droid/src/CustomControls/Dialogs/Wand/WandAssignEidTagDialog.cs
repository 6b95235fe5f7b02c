using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Assigns the read EID tag to an animal picked by id.
    /// </summary>
    public class WandAssignEidTagDialog : WandAssignTagBaseDialog<WandAssignEidTagViewModel>
    {
        protected override int ResId => Resource.Layout.wand_assign_eid_tag_dialog;
    }
}
