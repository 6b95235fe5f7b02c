/*
 * Confirmation dialog bound to YesNoDialogViewModel. It inflates a bound layout and wires three
 * optional controls. Yes and No each run the matching view model command and then dismiss; the
 * cancel image only dismisses. The click handlers are removed again in OnDestroy.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.General;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs
{
    public class YesNoDialog : BaseMvxDailogFragment<YesNoDialogViewModel>
    {
        private Button _yesButton;
        private Button _noButton;
        private ImageView _cancelImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded; the bound layout inflated below becomes the dialog's
            // view.
            base.OnCreateView(inflater, container, savedInstanceState);
            var window = Dialog.Window;
            // Null-conditional calls leave a missing window untouched. The title bar is removed
            // before content is set, as Android requires.
            window?.RequestFeature(WindowFeatures.NoTitle);
            window?.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.view_yes_no_dialog);
            _yesButton = view.FindViewById<Button>(Resource.Id.YesNoDialog_BtnYes);

            if (_yesButton != null)
                _yesButton.Click += YesButton_Click;

            _noButton = view.FindViewById<Button>(Resource.Id.YesNoDialog_BtnNo);

            if (_noButton != null)
                _noButton.Click += NoButton_Click;

            _cancelImage = view.FindViewById<ImageView>(Resource.Id.YesNoDialog_IvCancel);


            if (_cancelImage != null)
                _cancelImage.Click += CancelImage_Click;

            return view;
        }

        /// <summary>
        /// The fields hold the controls from the most recent OnCreateView, so those are the ones
        /// unhooked here.
        /// </summary>
        public override void OnDestroy()
        {
            if (_yesButton != null)
                _yesButton.Click -= YesButton_Click;
            if (_noButton != null)
                _noButton.Click -= NoButton_Click;
            if (_cancelImage != null)
                _cancelImage.Click -= CancelImage_Click;

            base.OnDestroy();
        }


        #region Events
        private void CancelImage_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// The command runs before the dismiss, while the dialog is still attached, and gets a null
        /// parameter.
        /// </summary>
        private void YesButton_Click(object sender, EventArgs e)
        {
            ViewModel.YesCommand.Execute(null);
            Dismiss();
        }

        private void NoButton_Click(object sender, EventArgs e)
        {
            ViewModel.NoCommand.Execute(null);
            Dismiss();
        }

        #endregion

    }
}
