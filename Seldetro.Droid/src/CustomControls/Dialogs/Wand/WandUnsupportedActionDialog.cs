using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Tells that the wand action is not supported; the header icon closes it.
    /// </summary>
    public class WandUnsupportedActionDialog : BaseHeaderDialog<WandUnsupportedActionViewModel>
    {
        protected override int ResId => Resource.Layout.wand_unsupported_action_dialog;
    }
}
