/*
 * Collects the user name, password and farm id, validates them, and runs the login sequence.
 * Initialize prefills the fields from LoginService. Each field setter runs its validator, which
 * writes ValidationMessage and the matching validity flag. OnLoginCommand validates, checks the
 * network, logs in, loads server info and configuration, and checks server and client versions; on
 * success it opens the main view and closes this one. HasError turns a failed web result into a
 * message, and the finally block logs any message still set as a failed login.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.System;
using Seldetro.Core.Models.System.Login;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.Account
{
    public class LoginParameter
    {
        public string Email { get; set; }
        public string FarmId { get; set; }
    }

    [Versioning(ViewModelType.LoginViewModel, "1.0")]
    public class LoginViewModel : BaseViewModel<InitParams>
    {
        private ICommand _loginCommand;
        private ICommand _showSettingsCommand;
        private ICommand _showDirectIpSettingsCommand;
        private bool _isEnabled;
        private string _baseUrl;
        private string _appVersion;
        private string _userName;
        private string _password;
        private string _farmId;
        private bool _isUserNameValid;
        private bool _isPasswordValid;
        private bool _isFarmIdValid;
        private string _validationMessage;
        public bool _viewDisEnabled;

        /// <summary>
        /// Each arrival clears the flags and the message, so errors from an earlier visit are not
        /// shown before the user edits anything.
        /// </summary>
        public override void OnNavigateTo()
        {
            base.OnNavigateTo();

            IsUserNameValid = true;
            IsPasswordValid = true;
            IsFarmIdValid = true;
            ValidationMessage = null;
        }

        public ICommand LoginCommand => _loginCommand ?? (_loginCommand = new MvxAsyncCommand(OnLoginCommand));

        public ICommand ShowSettingsCommand =>
            _showSettingsCommand ?? (_showSettingsCommand = new MvxAsyncCommand(ShowSettings));

        public ICommand ShowDirectIpSettingsCommand =>
            _showDirectIpSettingsCommand ?? (_showDirectIpSettingsCommand = new MvxAsyncCommand(ShowDirectIpSettings));

        private async Task ShowSettings()
        {
            await AppServices.NavigationService.NavigateToView(ViewModelType.SettingsViewModel);
        }

        /// <summary>
        /// The cached last network IP, if any, goes to the main settings view in login-settings
        /// mode through InitParams.StringValue.
        /// </summary>
        private async Task ShowDirectIpSettings()
        {
            var lastNetworkIp = await CacheHelper.GetObject<string>("LastNetworkIp");

            var parameter = new InitParams
            {
                NavigationParams = Navigation.LoginSettings,
                StringValue = lastNetworkIp
            };

            await AppServices.NavigationService.NavigateToView<InitParams>(ViewModelType.MainSettingsViewModel,
                parameter);
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public string BaseUrl
        {
            get => _baseUrl;
            set => SetProperty(ref _baseUrl, value);
        }

        public string AppVersion
        {
            get => _appVersion;
            set => SetProperty(ref _appVersion, value);
        }

        /// <summary>
        /// Validation runs on every assignment, including the prefill in Initialize, so the message
        /// follows the field as the user types.
        /// </summary>
        public string UserName
        {
            get => _userName;
            set
            {
                SetProperty(ref _userName, value);
                ValidUserName();
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                //To prevent the placeholder effect of the password control from stopping working.
                if (_password == null && string.IsNullOrEmpty(value))
                {
                    // The value is stored without SetProperty or ValidPassword, so the first empty
                    // assignment neither notifies the view nor shows the password message.
                    _password = value;
                    return;
                }

                SetProperty(ref _password, value);
                ValidPassword();
            }
        }

        public string FarmID
        {
            get => _farmId;
            set
            {
                SetProperty(ref _farmId, value);
                ValidFarmId();
            }
        }

        public bool IsUserNameValid
        {
            get => _isUserNameValid;
            set => SetProperty(ref _isUserNameValid, value);
        }

        public bool IsPasswordValid
        {
            get => _isPasswordValid;
            set => SetProperty(ref _isPasswordValid, value);
        }

        public bool IsFarmIdValid
        {
            get => _isFarmIdValid;
            set => SetProperty(ref _isFarmIdValid, value);
        }

        public string ValidationMessage
        {
            get => _validationMessage;
            set => SetProperty(ref _validationMessage, value);
        }

        public bool ViewDisEnabled
        {
            get => _viewDisEnabled;
            set => SetProperty(ref _viewDisEnabled, value);
        }

        /// <summary>
        /// The fields are checked in order, stopping at the first failure. Stopping matters because
        /// each validator clears ValidationMessage on success, so running a later one would erase
        /// the message of an earlier invalid field.
        /// </summary>
        private bool IsValid()
        {
            ValidationMessage = null;

            ValidUserName();
            if (!IsUserNameValid) return false;

            ValidPassword();
            if (!IsPasswordValid) return false;

            ValidFarmId();
            if (!IsFarmIdValid) return false;

            return true;
        }

        /// <summary>
        /// Null and empty fail; whitespace-only text passes. Success clears ValidationMessage even
        /// if the message came from another field, and the other two validators behave the same
        /// way.
        /// </summary>
        private void ValidUserName()
        {
            if (string.IsNullOrEmpty(UserName))
            {
                ValidationMessage = TextSource[nameof(TextKey.Login_UserNameValidation)];
                IsUserNameValid = false;
                return;
            }

            ValidationMessage = null;
            IsUserNameValid = true;
        }

        private void ValidPassword()
        {
            if (string.IsNullOrEmpty(Password))
            {
                ValidationMessage = TextSource[nameof(TextKey.Login_PasswordValidation)];
                IsPasswordValid = false;
                return;
            }

            ValidationMessage = null;
            IsPasswordValid = true;
        }

        private void ValidFarmId()
        {
            if (string.IsNullOrEmpty(FarmID))
            {
                ValidationMessage = TextSource[nameof(TextKey.Login_FarmIDValidation)];
                IsFarmIdValid = false;
                return;
            }

            ValidationMessage = null;
            IsFarmIdValid = true;
        }

        private async Task OnLoginCommand()
        {
            try
            {
                // ViewDisEnabled is raised first and lowered on every exit, either at the early
                // returns or in finally.
                ViewDisEnabled = true;
                AppServices.ApplicationProvider.HideKeyBoard();

                if (!IsValid())
                {
                    ViewDisEnabled = false;
                    return;
                }

                // A login already in progress makes this call return at once, so repeated taps
                // start no second request.
                if (IsLoading)
                {
                    ViewDisEnabled = false;
                    return;
                }

                IsLoading = true;

                //check network connection
                if (!AppServices.NetworkService.IsConnected)
                {
                    // Returning here leaves the message set, so finally logs it as a failed login.
                    ValidationMessage = TextSource[nameof(TextKey.NewtWorkErrorView_NoInternet)];
                    return;
                }
                
                AppServices.LoginService.SetUserCredentials(UserName, Password, FarmID);

                //login to the server and show any error if occurred
                var loginResult = await AppServices.LoginService.Login(UserName, Password, FarmID);
                // Success needs both an error-free result and an access token. When HasError
                // returns true it has already set ValidationMessage.
                if (!HasError(loginResult) && AppServices.LoginService.HasAccessToken)
                {
                    // The server-info result is not inspected; only the configuration result
                    // decides whether login continues.
                    await AppServices.LoginService.GetServerInfo();

                    var resConfig = await AppServices.LoginService.GetConfiguration();
                    if (!HasError(resConfig))
                    {
                        var isServerCompatibilityCheckNeeded = AppServices.CompatibiltyService.EnableServerVersionCompatible;

                        // The server check runs only when enabled. A DisplayVersion that
                        // IsServerVersionAllowed rejects against the minimum shows the
                        // incompatibility dialog and stops without navigating.
                        if (isServerCompatibilityCheckNeeded)
                        {
                            var isNotValidServerVersion = !await AppServices.CompatibiltyService.IsServerVersionAllowed(
                                AppServices.CompatibiltyService.MinimumServerVersion,
                                resConfig.Data?.DisplayVersion);

                            if (isNotValidServerVersion)
                            {
                                await AppServices.CompatibiltyService.ShowServerUncompatibilityDialog(resConfig
                                    .Data?.DisplayVersion);
                                return;
                            }
                        }

                        // AppVersion is checked against the configuration's supported versions for
                        // this device's operating system. A rejected version shows the update
                        // dialog and stops.
                        var isAppVersionValid = AppServices.CompatibiltyService.IsClientVersionAllowed(AppVersion,
                            resConfig
                                ?.Data?.SupportedVersions,
                            AppServices.DeviceProvider.GetDeviceOperationSystem());

                        if (!isAppVersionValid)
                        {
                            AppServices.CompatibiltyService.ShowClientUpdateVersionDialog();
                            return;
                        }

                        // Compatibility cache values and any open alert are cleared first. The
                        // main view is opened before this view is closed.
                        await AppServices.CompatibiltyService.ClearCacheVariables();
                        AppServices.CompatibiltyService.CloseAlertDialogIfOpen();
                        await AppServices.NavigationService.NavigateToView(ViewModelType.MainViewModel);
                        await AppServices.NavigationService.CloseViewModel<InitParams>(this);
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, and finally still resets the loading
                // and view flags.
                AppServices.LogService.HandleException(exception);
            }
            finally
            {
                IsLoading = false;
                ViewDisEnabled = false;
                // Any message left by validation, network or server errors is logged. A successful
                // run leaves it null, because IsValid cleared it and HasError set none.
                if (!string.IsNullOrEmpty(ValidationMessage))
                    AppServices.LogService.Info("LOGIN",
                        "LogIn failed: " + ValidationMessage);
            }
        }


        /// <summary>
        /// The prefill goes through the property setters, so each copied value is validated. An
        /// empty user name or farm id is not copied, but an empty non-null password is.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            AppVersion = AppServices.DeviceProvider.GetAppVersion();
            
            if (!string.IsNullOrEmpty(AppServices.LoginService.UserName))
            {
                UserName = AppServices.LoginService.UserName;
            }

            if (!string.IsNullOrEmpty(AppServices.LoginService.FarmId))
            {
                FarmID = AppServices.LoginService.FarmId;
            }

            if (AppServices.LoginService.Password != null)
            {
                Password = AppServices.LoginService.Password;
            }
            
            AppServices.AnalyticBizModelProvider.TrackView("login");
        }


        /// <summary>
        /// Being async void, this cannot be awaited by callers. It reuses OnLoginCommand, so the
        /// same validation and IsLoading guard apply.
        /// </summary>
        public async void CheckIfCompatibilityInstallationEnded()
        {
            //after the device store installation check the status of the variable.
            //if it is true start the login process
            var isReadyForInstallation = await CacheHelper.GetObject<bool>("VersionIsReadyForInstallation");
            if (isReadyForInstallation)
                await OnLoginCommand();
        }

        /// <summary>
        /// The return value is always result.HasError; the real work is choosing the message.
        /// Example: an error whose ErrorMessage is "ClientSyncClockError" gets the clock text
        /// whatever its status. Otherwise 400 or 401 gets the unauthorized text, and any other
        /// status, such as 500, gets the general server error.
        /// </summary>
        private bool HasError(IWebResult result)
        {
            if (!result.HasError)
                return result.HasError;

            if (result.ErrorMessage == "ClientSyncClockError")
            {
                ValidationMessage = TextSource[nameof(TextKey.ClientSyncClockError)];
            }
            else
            {
                switch (result.StatusCode)
                {
                    case System.Net.HttpStatusCode.BadRequest:
                    case System.Net.HttpStatusCode.Unauthorized:

                        ValidationMessage = TextSource[nameof(TextKey.Login_Unauthorized)];
                        break;
                    default:
                        ValidationMessage = TextSource[nameof(TextKey.General_InternalServerError)];
                        break;
                }
            }

            return result.HasError;
        }
    }
}
