using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// One wand result, shown until the header icon closes it.
    /// </summary>
    public class WandResultItemDialog : BaseHeaderDialog<WandResultItemDialogViewModel>
    {
        protected override int ResId => Resource.Layout.wand_result_item_dialog;
    }
}
