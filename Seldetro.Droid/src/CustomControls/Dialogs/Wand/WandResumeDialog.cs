using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Asks whether to begin a new wand action or resume the previous one, and runs the chosen
    /// callback of the view model; the header icon closes it without choosing.
    /// </summary>
    public class WandResumeDialog : BaseHeaderDialog<WandResumeActionViewModel>
    {
        private Button _newButton;
        private Button _resumeButton;

        protected override int ResId => Resource.Layout.wand_resume_dialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _newButton = view.FindViewById<Button>(Resource.Id.new_button);
            _newButton.Click += NewButton_Click;
            _resumeButton = view.FindViewById<Button>(Resource.Id.resume_button);
            _resumeButton.Click += ResumeButton_Click;

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _newButton.Click -= NewButton_Click;
            _resumeButton.Click -= ResumeButton_Click;
        }

        private async void NewButton_Click(object sender, System.EventArgs e)
        {
            Dismiss();
            await ViewModel.BeginNewAction();
        }

        private async void ResumeButton_Click(object sender, System.EventArgs e)
        {
            Dismiss();
            await ViewModel.ResumeAction();
        }
    }
}
