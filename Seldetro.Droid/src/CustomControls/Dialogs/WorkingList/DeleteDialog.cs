/*
 * Shows a centered, title-less yes/no dialog bound to DeleteDialogViewModel. The yes button runs
 * YesCommand, then clears the view model and dismisses the dialog. The no button and the header
 * cancel image share one handler that clears the view model and dismisses without running the
 * command. Click handlers are attached in OnCreateView and detached in OnDestroyView.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Seldetro.Droid.CustomControls.Dialogs.WorkingList
{
    public class DeleteDialog : BaseMvxDailogFragment<DeleteDialogViewModel>
    {
        private Button _yesButton;
        private Button _noButton;
        private ImageView _cancelImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var window = Dialog.Window;
            window.RequestFeature(WindowFeatures.NoTitle);
            window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.working_list_delete_list_dialog, null);
            _yesButton = view.FindViewById<Button>(Resource.Id.delete_list_dialog_yes_button);
            _yesButton.Click += YesButton_Click;

            _noButton = view.FindViewById<Button>(Resource.Id.delete_list_dialog_no_button);
            _noButton.Click += NoButton_Click;

            _cancelImage = view.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            // The cancel image reuses NoButton_Click, so closing from the header acts the same as
            // answering no.
            _cancelImage.Click += NoButton_Click;

            return view;
        }

        /// <summary>
        /// Clear runs before Dismiss on every way out, so the view model is reset whichever answer
        /// is given.
        /// </summary>
        private void NoButton_Click(object sender, EventArgs e)
        {
            ViewModel.Clear();
            Dismiss();
        }

        /// <summary>
        /// YesCommand runs before Clear, so the command still sees the view model's current state.
        /// </summary>
        private void YesButton_Click(object sender, EventArgs e)
        {
            ViewModel.YesCommand.Execute();
            ViewModel.Clear();
            Dismiss();
        }

        public override void OnDestroyView()
        {
            // Detaching the handlers happens before base.OnDestroyView.
            _yesButton.Click -= YesButton_Click;
            _noButton.Click -= NoButton_Click;
            base.OnDestroyView();
        }
    }
}
