/*
 * Base MvvmCross dialog fragment that tracks whether the dialog is open through IsShow. Both Show
 * overloads set the flag before showing. Dismiss and OnDismiss clear it before passing the call to
 * the base class. NeedToCloseDialog gives a bindable way to close the dialog: setting it to true
 * dismisses at once.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Seldetro.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.ViewModels;

namespace Seldetro.Droid.CustomControls.Dialogs
{
    public class BaseMvxDailogFragment<VM> : MvxDialogFragment<VM> where VM : MvxViewModel
    {
        private bool _needToCloseDialog;

        /// <summary>
        /// Only a true value acts: it calls Dismiss immediately. Setting false just stores the
        /// value and leaves the dialog as it is.
        /// </summary>
        public bool NeedToCloseDialog
        {
            get => _needToCloseDialog;
            set
            {
                _needToCloseDialog = value;
                if (_needToCloseDialog)
                {
                    Dismiss();
                }
            }
        }

        /// <summary>
        /// Set by the Show overrides and cleared by Dismiss, or by OnDismiss when the dialog is
        /// closed another way (back key, outside touch).
        /// </summary>
        public bool IsShow { get; set; }

        public override void Show(FragmentManager manager, string tag)
        {
            IsShow = true;
            base.Show(manager, tag);
        }

        public override int Show(FragmentTransaction transaction, string tag)
        {
            IsShow = true;
            return base.Show(transaction, tag);
        }

        public override void Dismiss()
        {
            IsShow = false;
            base.Dismiss();
        }

        /// <summary>
        /// Runs after every dismissal, including ones that bypass the Dismiss override, so IsShow
        /// cannot stay true after the dialog is gone.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            IsShow = false;
            base.OnDismiss(dialog);
        }
    }
}
