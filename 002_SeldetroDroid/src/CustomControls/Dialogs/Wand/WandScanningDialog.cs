using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Wand.Dialogs;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Shown while the wand scans. The view model closes it through OnCloseDialog; the header icon
    /// asks the view model to close, which also stops its timeout.
    /// </summary>
    public class WandScanningDialog : BaseMvxDailogFragment<WandScanningViewModel>
    {
        private ImageView _cancelImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.wand_scanning_dialog, null);
            _cancelImage = view.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            _cancelImage.Click += CancelImage_Click;

            ViewModel.OnCloseDialog += ViewModel_OnCloseDialog;
            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _cancelImage.Click -= CancelImage_Click;
            ViewModel.OnCloseDialog -= ViewModel_OnCloseDialog;
        }

        private void ViewModel_OnCloseDialog()
        {
            Dismiss();
        }

        private void CancelImage_Click(object sender, System.EventArgs e)
        {
            ViewModel.CloseDialog();
        }
    }
}
