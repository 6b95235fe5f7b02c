/*
 * Signs the admin in to data sharing in three steps. Any edit of the credentials runs
 * ValidateApply, which clears the shown error and enables Apply only when both fields hold text.
 * Apply posts the credentials and takes the correlation id from the reply. WaitForSignInStatus
 * then polls with that id. On a final Success the keyboard is hidden and the provisioning link,
 * when present, opens in the web page view. Every other outcome sets a translated ErrorMessage.
 * IsLoading is both the busy flag and the guard against a second Apply while one is running.
 */
namespace Seldetro.Core.ViewModels.Settings
{
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Attributes;
    using Enums;
    using Helpers;
    using Models.DataSharing;
    using Models.Enums;
    using Models.Infra;
    using MvvmCross.Commands;

    /// <summary>
    /// Signs the farm admin in to data sharing: the credentials are posted, the sign-in status is
    /// polled while pending, and on success the provisioning link is opened.
    /// </summary>
    [Versioning(ViewModelType.DataSharingLogInViewModel)]
    public class DataSharingLogInViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// Milliseconds between status polls, passed to Task.Delay, so two seconds.
        /// </summary>
        private const int StatusPollingDelay = 2000;

        private string _userName;
        private string _password;
        private string _errorMessage;
        private bool _hasError;
        private bool _isApplyEnabled;
        private ICommand _applyCommand;

        public string UserName
        {
            get => this._userName;
            set
            {
                this.SetProperty(ref this._userName, value);
                // Revalidating on every keystroke also clears the last error, because
                // ValidateApply resets ErrorMessage.
                this.ValidateApply();
            }
        }

        public string Password
        {
            get => this._password;
            set
            {
                this.SetProperty(ref this._password, value);
                this.ValidateApply();
            }
        }

        /// <summary>
        /// HasError follows the message: a non-empty message shows the error.
        /// </summary>
        public string ErrorMessage
        {
            get => this._errorMessage;
            set
            {
                this.SetProperty(ref this._errorMessage, value);
                this.HasError = !string.IsNullOrEmpty(value);
            }
        }

        public bool HasError
        {
            get => this._hasError;
            set => this.SetProperty(ref this._hasError, value);
        }

        public bool IsApplyEnabled
        {
            get => this._isApplyEnabled;
            set => this.SetProperty(ref this._isApplyEnabled, value);
        }

        public ICommand ApplyCommand =>
            this._applyCommand ?? (this._applyCommand = new MvxAsyncCommand(this.OnApplyCommand));

        public override async Task Initialize()
        {
            await base.Initialize();
            this.Title = this.TextSource["DataSharingLogIn_Title"];
            // Runs once so Apply starts disabled until both fields hold text.
            this.ValidateApply();
        }

        private void ValidateApply()
        {
            // Setting null also turns HasError off through the ErrorMessage setter.
            this.ErrorMessage = null;
            this.IsApplyEnabled = !string.IsNullOrEmpty(this.UserName) && !string.IsNullOrEmpty(this.Password);
        }

        private async Task OnApplyCommand()
        {
            // Stops a disabled Apply from running and ignores a second tap while a sign-in is
            // still in progress.
            if (!this.IsApplyEnabled || this.IsLoading)
            {
                return;
            }

            try
            {
                this.IsLoading = true;
                var signIn = await this.AppServices.DataService.SignInToDataSharing(new DataSharingSignInRequest
                {
                    AdminName = this.UserName,
                    Password = this.Password
                });

                // Without a correlation id there is nothing to poll, so the reply counts as a
                // failure. When the reply itself is null, signIn?.ErrorMessage passes null to
                // SetError.
                if (signIn == null || signIn.HasError || string.IsNullOrEmpty(signIn.Data?.CorrelationId))
                {
                    this.ErrorMessage = ErrorHelper.SetError(signIn?.ErrorMessage);
                    return;
                }

                // Waits here until the status leaves Pending or a poll fails. There is no count or
                // time limit on the polls.
                var status = await this.WaitForSignInStatus(signIn.Data.CorrelationId);
                if (status != null && status.Succeeded && status.PollingStatus == DataSharingSignInStatus.Success)
                {
                    this.AppServices.ApplicationProvider.HideKeyBoard();
                    // A success without a link still returns with no error, and the screen stays
                    // where it is.
                    if (!string.IsNullOrEmpty(status.ProvisioningLink))
                    {
                        await this.AppServices.NavigationService.NavigateToView<string>(ViewModelType.WebPageViewModel, status.ProvisioningLink);
                    }

                    return;
                }

                // Reached when polling failed, where status is null and null is passed on, or when
                // it ended in a state other than Success.
                this.ErrorMessage = ErrorHelper.GetErrorTypeTranslation(status?.Error);
            }
            catch (System.Exception ex)
            {
                // Exceptions are only logged, so ErrorMessage keeps whatever it held before.
                this.AppServices.LogService.HandleException(ex);
            }
            finally
            {
                // Runs on every path, including the early failure return above.
                this.IsLoading = false;
            }
        }

        /// <summary>
        /// Polls until the server reports anything other than Pending; a failed request ends the
        /// polling with null.
        /// </summary>
        private async Task<DataSharingSignInStatusResponse> WaitForSignInStatus(string correlationId)
        {
            while (true)
            {
                var status = await this.AppServices.DataService.GetSignInToDataSharingStatus(correlationId);
                if (status == null || status.HasError || status.Data == null)
                {
                    return null;
                }

                if (status.Data.PollingStatus != DataSharingSignInStatus.Pending)
                {
                    return status.Data;
                }

                // The delay comes after the check, so the first poll goes out right after sign-in
                // and each later one two seconds apart.
                await Task.Delay(StatusPollingDelay);
            }
        }
    }
}
