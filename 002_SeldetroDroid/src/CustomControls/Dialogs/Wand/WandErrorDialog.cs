using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Wand.Dialogs;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// A wand error with an optional button that runs the view model's button action; the header
    /// icon closes it.
    /// </summary>
    public class WandErrorDialog : BaseMvxDailogFragment<WandErrorDialogViewModel>
    {
        private ImageView _cancelImage;
        private Button _actionButton;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.wand_error_dialog, null);
            _cancelImage = view.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            _cancelImage.Click += CancelImage_Click;
            _actionButton = view.FindViewById<Button>(Resource.Id.button);
            _actionButton.Click += ActionButton_Click;

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _cancelImage.Click -= CancelImage_Click;
            _actionButton.Click -= ActionButton_Click;
        }

        /// <summary>
        /// The dialog closes first, then the action runs.
        /// </summary>
        private async void ActionButton_Click(object sender, System.EventArgs e)
        {
            Dismiss();
            if (ViewModel.ButtonAction != null)
            {
                await ViewModel.ButtonAction();
            }
        }

        private void CancelImage_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
