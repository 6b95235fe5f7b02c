/*
 * Drives the startup screen: it waits for the login service to initialize, fills the display
 * texts, starts the IP ticker and then decides where to go next. A logged-in user goes through
 * Refresh on the thread pool, which validates the token and checks the server configuration and
 * version compatibility. Each step records its result in _navigateAction, pointing at login or the
 * main view, and NavigationFromResult runs that action. A user who is not logged in gets a short
 * pause before login is chosen. When no action is set, such as when offline or the server version
 * is rejected, the splash stays open.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Infra;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels
{
    [Versioning(ViewModelType.SplashViewModel, "1.0")]
    public class SplashViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// Stays null until a startup step decides the destination, and any later assignment
        /// replaces the earlier choice.
        /// </summary>
        private Func<Task> _navigateAction;

        private string _imgBackground;
        public string ImgBackground
        {
            get { return _imgBackground; }
            set { SetProperty(ref _imgBackground, value); }
        }

        private string _farmModeName;
        public string FarmModeName
        {
            get { return _farmModeName; }
            set { SetProperty(ref _farmModeName, value); }
        }

        private string _appName;
        public string AppName
        {
            get { return _appName; }
            set { SetProperty(ref _appName, value); }
        }

        private string _appVersion;
        public string AppVersion
        {
            get { return _appVersion; }
            set { SetProperty(ref _appVersion, value); }
        }

        public override async void ViewCreated()
        {
            try
            {
                base.ViewCreated();

                // Because of ConfigureAwait(false), the property sets and later steps may run on a
                // thread-pool thread.
                await AppServices.LoginService.AsyncInitializer.ConfigureAwait(false);

                ImgBackground = "dairy_cover";
                FarmModeName = TextSource["FarmMode"];
                AppName = AppServices.DeviceProvider?.GetAppName();
                AppVersion = AppServices.DeviceProvider?.GetAppVersion();

                AppServices.ApplicationContextService.StartListeningIpTicker();

                if (AppServices.LoginService.IsUserLoggedIn)
                    await Refresh().ConfigureAwait(false);
                else
                {
                    // Keeps the splash visible for two seconds before sending a user who is not
                    // logged in to login.
                    await Task.Delay(2000).ConfigureAwait(false);
                    _navigateAction = NavigateToLoginViewModel;
                }

                // Any exception from setup or navigation is passed to the log service rather than
                // leaving the async void method.
                await NavigationFromResult().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }

        }

        /// <summary>
        /// Does nothing while no destination has been chosen.
        /// </summary>
        private async Task NavigationFromResult()
        {
            if (_navigateAction != null)
                await _navigateAction?.Invoke();
        }

        private Task Refresh()
        {
            return Task.Run(async () =>
            {
                try
                {
                    // The callback repeats the whole refresh and then the navigation, so a network
                    // failure can retry startup; it is unregistered in the finally block.
                    RegisterForNetWorkError(async () =>
                    {
                        await Refresh();
                        await NavigationFromResult();
                    });


                    // When offline it returns with no destination, so the splash remains until the
                    // retry path runs.
                    if (!AppServices.NetworkService.IsConnected)
                        return;

                    // A failed token refresh schedules login and returns.
                    if (!await AppServices.LoginService.ValidateAndRefreshToken(false))
                    {
                        await AppServices.LoginService.Logout(false);
                        _navigateAction = NavigateToLoginViewModel;
                        return;
                    }

                    await AppServices.LoginService.GetServerInfo();

                    var result = await AppServices.LoginService.GetConfiguration();

                    // Any error other than Unauthorized, or a response without data, logs the user
                    // out and sends them to login; an Unauthorized response that still carries
                    // data continues.
                    if ((result.HasError && result.StatusCode != HttpStatusCode.Unauthorized) || result.Data == null)
                    {
                        await AppServices.LoginService.Logout(false);
                        _navigateAction = NavigateToLoginViewModel;
                        return;
                    }

                    // The server check runs only when enabled; an incompatible server shows a
                    // dialog and sets no destination.
                    if (AppServices.CompatibiltyService.EnableServerVersionCompatible &&
                            !(await AppServices.CompatibiltyService.IsServerVersionAllowed(AppServices.CompatibiltyService.MinimumServerVersion, result.Data?.DisplayVersion)))
                    {
                        await AppServices.CompatibiltyService.ShowServerUncompatibilityDialog(result.Data.DisplayVersion);
                        return;
                    }

                    // An unsupported client version logs the user out and leaves navigation to the
                    // dialog, which receives the login navigation as its callback.
                    if (!AppServices.CompatibiltyService.IsClientVersionAllowed(AppVersion, result?.Data?.SupportedVersions, AppServices.DeviceProvider.GetDeviceOperationSystem()))
                    {
                        await AppServices.LoginService.Logout(false);
                        AppServices.CompatibiltyService.ShowClientUpdateVersionDialog(NavigateToLoginViewModel);
                        return;
                    }

                    await AppServices.CompatibiltyService.ClearCacheVariables();

                    // Reached only after every check has passed.
                    _navigateAction = NavigateToMainViewModel;

                }
                catch (Exception e)
                {
                    // Any failure during refresh logs the user out and falls back to login.
                    AppServices.LogService.HandleException(e);

                    await AppServices.LoginService.Logout(false);

                    _navigateAction = NavigateToLoginViewModel;
                }
                finally
                {
                    UnRegisterForNetWorkError();
                }
            });
        }

        /// <summary>
        /// Navigates first and then closes the splash, so it does not stay on the navigation stack.
        /// </summary>
        public async Task NavigateToLoginViewModel()
        {
            await AppServices.NavigationService.NavigateToView(ViewModelType.LoginViewModel);
            await AppServices.NavigationService.CloseViewModel(this);
        }

        private async Task NavigateToMainViewModel()
        {
            await AppServices.NavigationService.NavigateToView(ViewModelType.MainViewModel);
            await AppServices.NavigationService.CloseViewModel(this);
        }
    }
}
