using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.LedLightning.Reports;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.LedLightning
{
    /// <summary>
    /// Short card of an animal of the LED lightning reports; its button closes the dialog and opens
    /// the full cow card, the header icon only closes it.
    /// </summary>
    public class LedMiniCowCardDialog : BaseMvxDailogFragment<LedMiniCowCardViewModel>
    {
        private ImageView _cancelImage;
        private View _goToAnimalCardButton;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.led_mini_cow_card_dialog, null);
            _cancelImage = view.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            _cancelImage.Click += CancelImage_Click;
            _goToAnimalCardButton = view.FindViewById<View>(Resource.Id.go_to_animal_card_button);
            _goToAnimalCardButton.Click += GoToAnimalCardButton_Click;

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _cancelImage.Click -= CancelImage_Click;
            _goToAnimalCardButton.Click -= GoToAnimalCardButton_Click;
        }

        private async void GoToAnimalCardButton_Click(object sender, System.EventArgs e)
        {
            Dismiss();
            await ViewModel.OnGoToAnimalCard();
        }

        private void CancelImage_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
