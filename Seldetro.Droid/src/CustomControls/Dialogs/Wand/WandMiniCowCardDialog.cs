using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Short card of the scanned animal.
    /// </summary>
    public class WandMiniCowCardDialog : WandMiniCowCardDialog<WandMiniCowCardViewModel>
    {
        protected override int ResId => Resource.Layout.wand_mini_cow_card_dialog;
    }

    /// <summary>
    /// Short card of an animal; its button closes the dialog and opens the full cow card, the
    /// header icon only closes it.
    /// </summary>
    public abstract class WandMiniCowCardDialog<TViewModel> : BaseHeaderDialog<TViewModel> where TViewModel : WandMiniCowCardViewModel
    {
        private View _goToAnimalCardButton;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _goToAnimalCardButton = view.FindViewById<View>(Resource.Id.go_to_animal_card_button);
            _goToAnimalCardButton.Click += GoToAnimalCardButton_Click;

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _goToAnimalCardButton.Click -= GoToAnimalCardButton_Click;
        }

        private async void GoToAnimalCardButton_Click(object sender, System.EventArgs e)
        {
            Dismiss();
            await ViewModel.OnGoToAnimalCard();
        }
    }
}
