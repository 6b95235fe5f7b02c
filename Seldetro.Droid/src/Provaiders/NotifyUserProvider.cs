/*
 * Turns the shared code's requests for toasts, errors and dialogs into Android UI on the current
 * top activity. Toasts and alert dialogs are built and shown inside RunOnUiThread, since callers
 * may be on any thread. Progress and network error dialogs are handed to their own singletons.
 * Alert dialogs are described by view models: CreateAlertDialogViewModel picks a yes/no or a
 * single-confirmation dialog from the number of actions, and ViewFactory turns that model into a
 * dialog fragment. The one open fragment is kept in _alertDialog, so a new dialog or
 * CloseAlertDialogIfOpen can dismiss it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Support.V4.App;
using Android.Widget;
using Seldetro.Core.Converters;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.System.Login;
using Seldetro.Core.ViewModels.General;
using Seldetro.Droid.CustomControls.Dialogs;
using Seldetro.Droid.Helpers;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Shows the app's toasts and dialogs on the activity currently on top. Nothing is shown while
    /// there is no such activity.
    /// </summary>
    public class NotifyUserProvider : INotifyUserProvider
    {
        /// <summary>
        /// Replaced by each ShowAlertDialog and cleared by CloseAlertDialogIfOpen.
        /// </summary>
        private MvxDialogFragment _alertDialog;

        public bool ProgressDialogRunning { get; set; }

        /// <summary>
        /// Resolved at each use, so it may be null when no activity is on top.
        /// </summary>
        private static Activity CurrentActivity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        public void ShowDone()
        {
            ShowToast(activity => new DoneToast(activity));
        }

        /// <summary>
        /// When the caller names neither, the defaults give the succeeded icon tinted #1999D6.
        /// </summary>
        public void ShowDone(string text, string iconName = "succeeded", string tintColor = "#1999D6")
        {
            ShowToast(activity => new DoneToast(activity, text, iconName, tintColor));
        }

        public void ShowProgressDialog(Type vmType)
        {
            CustomProgressDialog.Instance.Start(vmType);
        }

        public void HideProgressDialog(Type vmType)
        {
            CustomProgressDialog.Instance.Stop(vmType);
        }

        public void ShowError(string title, string message, string titleFont = null, string bodyFont = null, string leftTitleImage = null, string boldBody = null)
        {
            var activity = CurrentActivity;
            if (activity == null)
            {
                return;
            }

            // Unlike the toasts, this is not posted to the UI thread here; DialogError receives
            // the activity itself.
            DialogError.Instance.Show(title, message, activity, titleFont, bodyFont, leftTitleImage, boldBody);
        }

        public void ShowHideNetWorkError(bool hide)
        {
            // True stops the network error dialog and false starts it, so one call serves both to
            // show and to hide it.
            if (hide)
            {
                NetworkErrorDialog.Instance.Stop();
            }
            else
            {
                NetworkErrorDialog.Instance.Start();
            }
        }

        public void ShowConfirmationDialog(AlertDialogModel alertDialogModel)
        {
            ShowAlertDialog(CreateAlertDialogViewModel(alertDialogModel));
        }

        public void ShowProcessingDialog(AlertDialogModel alertDialogModel)
        {
            // Built exactly like a confirmation, through the same mapping of the model.
            ShowAlertDialog(CreateAlertDialogViewModel(alertDialogModel));
        }

        public void ShowStandardConfirmationDialog(string getTranslation, string s, Action action, Action action1, string getTranslation1, string s1)
        {
            // The first action runs on yes and the second on no; getTranslation1 and s1 become the
            // yes and no button titles.
            ShowAlertDialog(new YesNoDialogViewModel(ToTask(action), ToTask(action1))
            {
                DialogTitle = getTranslation,
                DialogText = s,
                YesButtonTitle = getTranslation1,
                NoButtonTitle = s1
            });
        }

        public void CloseAlertDialogIfOpen()
        {
            var alertDialog = _alertDialog;
            // The field is taken and cleared first, so a second call finds nothing to dismiss. The
            // dismissal runs on the UI thread and is skipped when no activity is on top.
            _alertDialog = null;
            if (alertDialog == null)
            {
                return;
            }

            CurrentActivity?.RunOnUiThread(alertDialog.Dismiss);
        }

        public void ShowActivatePremiumTrialDialog(Action onAccept)
        {
            // Only the accept action and the texts are set here; the no action and the button
            // titles are left unset.
            ShowAlertDialog(new YesNoDialogViewModel(ToTask(onAccept))
            {
                DialogTitle = TextSourceValueConverter.Instance.GetTranslation("PremiumTrial_ActivateTitle"),
                DialogText = TextSourceValueConverter.Instance.GetTranslation("PremiumTrial_ActivateText")
            });
        }

        private static void ShowToast(Func<Activity, Toast> createToast)
        {
            var activity = CurrentActivity;
            // The toast is both created and shown inside the UI-thread callback.
            activity?.RunOnUiThread(() => createToast(activity).Show());
        }

        /// <summary>
        /// Two or more actions give a yes/no dialog running the first two; otherwise a single
        /// confirmation button runs the first action, if any.
        /// </summary>
        private static IDialogViewModel CreateAlertDialogViewModel(AlertDialogModel alertDialogModel)
        {
            var actions = alertDialogModel.Actions;
            // With three actions, the third is never shown; a null or empty list falls through
            // like a single action.
            if (actions != null && actions.Count > 1)
            {
                return new YesNoDialogViewModel(ToTask(actions[0].Action), ToTask(actions[1].Action))
                {
                    DialogTitle = alertDialogModel.TitleText,
                    DialogText = alertDialogModel.BodyTextParagraph,
                    YesButtonTitle = actions[0].Title,
                    NoButtonTitle = actions[1].Title
                };
            }

            // With no actions, confirmation is null, so the dialog gets a null action and a null
            // button title.
            var confirmation = actions?.FirstOrDefault();
            return new ConfirmationDialogViewModel(ToTask(confirmation?.Action))
            {
                DialogIcon = alertDialogModel.TitleIconName,
                DialogTitle = alertDialogModel.TitleText,
                DialogSubTitle = alertDialogModel.BodyTextParagraph,
                ConfirmationTitle = confirmation?.Title
            };
        }

        /// <summary>
        /// Replaces the alert dialog shown before, if it is still open.
        /// </summary>
        private void ShowAlertDialog(IDialogViewModel dialogViewModel)
        {
            // A FragmentActivity is needed for its SupportFragmentManager; any other top activity,
            // or none, shows nothing.
            if (!(CurrentActivity is FragmentActivity activity))
            {
                return;
            }

            activity.RunOnUiThread(() =>
            {
                // Dismissal and replacement both run on the UI thread, so calls made one after
                // another replace dialogs in the order they were posted.
                _alertDialog?.Dismiss();
                _alertDialog = ViewFactory.CreateaDialogView(dialogViewModel);
                // The fragment's ToString serves as its transaction tag; a null from ViewFactory
                // leaves nothing stored and nothing shown.
                _alertDialog?.Show(activity.SupportFragmentManager.BeginTransaction(), _alertDialog.ToString());
            });
        }

        private static Func<Task> ToTask(Action action)
        {
            if (action == null)
            {
                // A null action stays null rather than becoming an empty task, so the dialog view
                // model receives null.
                return null;
            }

            // Wraps a synchronous action as an already finished task; an exception from the action
            // is thrown from the delegate call itself rather than stored in the task.
            return () =>
            {
                action();
                return Task.CompletedTask;
            };
        }
    }
}
