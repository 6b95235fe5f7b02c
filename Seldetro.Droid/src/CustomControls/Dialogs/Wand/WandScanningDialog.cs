using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Shown while the wand scans. The view model closes it through OnCloseDialog; the header icon
    /// asks the view model to close, which also stops its timeout.
    /// </summary>
    public class WandScanningDialog : BaseHeaderDialog<WandScanningViewModel>
    {
        protected override int ResId => Resource.Layout.wand_scanning_dialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            ViewModel.OnCloseDialog += ViewModel_OnCloseDialog;
            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ViewModel.OnCloseDialog -= ViewModel_OnCloseDialog;
        }

        protected override void OnCancel()
        {
            ViewModel.CloseDialog();
        }

        private void ViewModel_OnCloseDialog()
        {
            Dismiss();
        }
    }
}
