using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// A wand error with an optional button that runs the view model's button action; the header
    /// icon closes it.
    /// </summary>
    public class WandErrorDialog : BaseHeaderDialog<WandErrorDialogViewModel>
    {
        private Button _actionButton;

        protected override int ResId => Resource.Layout.wand_error_dialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _actionButton = view.FindViewById<Button>(Resource.Id.button);
            _actionButton.Click += ActionButton_Click;

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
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
    }
}
