/*
 * Shows a centered, title-less confirmation dialog bound to ConfirmationDialogViewModel. Back
 * presses and outside touches are turned off, so the user can leave only through the dialog's own
 * controls. The close icon just dismisses the dialog, while the close button runs
 * ConfirmationCommand and then dismisses. Handlers are attached in OnCreateView and removed in
 * OnDestroy.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.General;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs
{
    public class ConfirmationDialog : BaseMvxDailogFragment<ConfirmationDialogViewModel>
    {
        private ImageView _closeIcon;
        private Button _closeBtn;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var window = Dialog.Window;
            // Dialog.Window can be null, and in that case all window and cancel settings are
            // skipped.
            if (window != null)
            {
                window.RequestFeature(WindowFeatures.NoTitle);
                window.SetGravity(GravityFlags.Center);
                Dialog.SetCanceledOnTouchOutside(false);
                Dialog.SetCancelable(false);
            }

            var view = this.BindingInflate(Resource.Layout.confirmations_dialog, null);
            _closeIcon = view.FindViewById<ImageView>(Resource.Id.fragment_confirmation_close_icon);
            // Each control is optional in the layout. A missing one gets no handler, and OnDestroy
            // skips it again.
            if (_closeIcon != null)
            {
                _closeIcon.Click += Close_Click;
            }
            _closeBtn = view.FindViewById<Button>(Resource.Id.fragment_confirmation_close_btn);
            if (_closeBtn != null)
            {
                _closeBtn.Click += Confirmation_Click;
            }

            return view;
        }

        /// <summary>
        /// Handlers are detached before base.OnDestroy, on the same null checks used when they were
        /// attached.
        /// </summary>
        public override void OnDestroy()
        {
            if (_closeIcon != null)
            {
                _closeIcon.Click -= Close_Click;
            }
            
            if(_closeBtn != null)
            {
                _closeBtn.Click -= Confirmation_Click;
            }
            
            base.OnDestroy();
        }

        /// <summary>
        /// The command runs with a null parameter before Dismiss, so it executes before the dialog
        /// closes.
        /// </summary>
        private void Confirmation_Click(object sender, System.EventArgs e)
        {
            ViewModel.ConfirmationCommand.Execute(null);
            Dismiss();
        }

        private void Close_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
