using System;
using Seldetro.Core.Models.System.Login;

namespace Seldetro.Core.IProviders
{
    /// <summary>
    /// Central point for user-facing dialogs. ProgressDialogRunning guards against opening a second
    /// copy of the same dialog.
    /// </summary>
    public interface INotifyUserProvider
    {
        /// <summary>
        /// in case the dialog is running, the same dialog will not be called, for example login will use it, this is not supposed to solve the simple needs
        /// </summary>
        bool ProgressDialogRunning { get; set; }

        /// <summary>
        /// shows pop up dialog modal that disappear after specific interval
        /// </summary>
        void ShowDone();
        /// <summary>
        /// By default this shows the "succeeded" icon with tint "#1999D6". Pass other values to
        /// override them.
        /// </summary>
        void ShowDone(string text, string iconName = "succeeded", string tintColor = "#1999D6");
        /// <summary>
        /// Show and hide calls are keyed by view model type. Call HideProgressDialog with the same
        /// type that was passed to ShowProgressDialog.
        /// </summary>
        void ShowProgressDialog(Type vmType);
        void HideProgressDialog(Type vmType);
        /// <summary>
        /// Every parameter after message is optional. A null value leaves that part of the dialog
        /// unset.
        /// </summary>
        void ShowError(string title, string message, string titleFont = null, string bodyFont = null, string leftTitleImage = null, string boldBody = null);
        /// <summary>
        /// The parameter is named hide, so passing true hides the network error and passing false
        /// shows it.
        /// </summary>
        void ShowHideNetWorkError(bool hide);
        void ShowConfirmationDialog(AlertDialogModel alertDialogModel);
        void ShowProcessingDialog(AlertDialogModel alertDialogModel);
        void ShowStandardConfirmationDialog(string getTranslation, string s, Action action, Action action1, string getTranslation1, string s1);
        void CloseAlertDialogIfOpen();
        /// <summary>
        /// onAccept runs only when the user accepts the premium trial.
        /// </summary>
        void ShowActivatePremiumTrialDialog(Action onAccept);
    }
}
