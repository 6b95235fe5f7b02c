/*
 * Holds the signed-in user's session state and persists it through CacheHelper: credentials, farm
 * id, access and refresh tokens, base URL, environment, verbosity and farm mode. The constructor
 * starts a parallel restore of these values from the secure and user-account caches, and callers
 * should await AsyncInitializer before relying on them. Login trades credentials for bearer
 * tokens, GetConfiguration loads the farm's LoginModel and marks the user logged in,
 * ValidateAndRefreshToken falls back from token validation to refresh and then to a fresh Login,
 * and Logout clears the session. AppEnvironment selects every service URL, push hub and connection
 * string returned here.
 */
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.DataFetcher;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.System;
using Seldetro.Core.Models.System.Login;
using Seldetro.Core.ViewModels.Account;
using Seldetro.Core.Models.SortingGate;
using MvvmCross;
using Plugin.Connectivity.Abstractions;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System;
using System.Reflection;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.Converters;

namespace Seldetro.Core.Services
{
    /// <summary>
    /// Shared by every caller through ILoginService; all session fields live in this one instance,
    /// so each setter below both updates memory and writes the matching cache key.
    /// </summary>
    public class LoginService : ILoginService, IAsyncInitializationSupport
    {
        #region Private fields

        /// <summary>
        /// Upper cap for the version string sent to the route lookup in GetServerInfo; newer
        /// servers are still queried with this value.
        /// </summary>
        private const string SupportedServerVersion = "20.1.0";

        /// <summary>
        /// We are only allowing support servers (And sub version) under or equal to 20.1 and only the third is allowing wild card (x)
        /// </summary>
        private const string SupportedServerVersion20_1 = "20.1.0";//Representing 20.1.X

        /// <summary>
        /// Backing field so that the AppEnvironment setter can push each new value to the analytics
        /// service.
        /// </summary>
        private EnvironmentMode _appEnvironment;

        #endregion

        #region Properties

        /// <summary>
        /// Resolved while the object is being built, so ILogService must already be registered in
        /// the IoC container before LoginService is created.
        /// </summary>
        private readonly ILogService _logService = Mvx.IoCProvider.Resolve<ILogService>();

        /// <summary>
        /// Holds an instance of the current viewer user login status
        /// </summary>
        public bool IsViewOnlyUser => LoginData?.User?.FarmRole == FarmRole.ExternalUser;

        /// <summary>
        /// Filled by GetServerInfo from the route lookup; stays null until then, and also when the
        /// lookup returns no data.
        /// </summary>
        public List<HomePageResultModel> HomePageUrl { get; private set; }

        /// <summary>
        /// Lazy defers resolving IDataService until the first network call, not construction time.
        /// </summary>
        private readonly Lazy<IDataService> _lazyDataService = new Lazy<IDataService>(AppServices.GetIocDependcy<IDataService>);

        /// <summary>
        /// The current mobile version. Example V4.19.221.1200
        /// </summary>
        public Version MobileVersion { get; } = new Version(AppServices.GetIocDependcy<IDeviceInfoProvider>().GetAppVersion());

        /// <summary>
        /// Starts loading the cached settings without awaiting them; the running task is exposed as
        /// AsyncInitializer.
        /// </summary>
        public LoginService()
        {
            // The task starts here, so properties read before it completes still hold their
            // defaults (null, false or the enum default).
            AsyncInitializer = GetAsyncInitializer();
        }

        /// <summary>
        /// Loads the cached login settings
        /// </summary>
        /// <returns></returns>
        async Task GetAsyncInitializer()
        {
            // Each Task.Run writes a different property, so the nine loaders can run in parallel
            // without sharing state; the factory lambda supplies the value used when the key is
            // missing.
            var pUserLoggedIn = Task.Run(async () =>
            {
                var value = await CacheHelper.GetObject("UserLoggedIn", () => { return false; }, CacheType.Secure);
                IsUserLoggedIn = value;
            });
            var pUserName = Task.Run(async () =>
            {
                var value = await CacheHelper.GetObject("UserName", () => { return ""; }, CacheType.Secure);
                UserName = value;
            });
            var pPassword = Task.Run(async () =>
            {
                var value = await CacheHelper.GetObject("Password", () => { return ""; }, CacheType.Secure);
                Password = value;
            });
            var pAccessToken = Task.Run(async () =>
            {
                // Reads both tokens one after the other in one task; the refresh token key
                // "RefershToken" must match the key written in SetRefreshToken.
                var value = await CacheHelper.GetObject("AccessToken", () => { return (TokenModelWrapper)null; }, CacheType.Secure);
                AccessToken = value;
                value = await CacheHelper.GetObject("RefershToken", () => { return (TokenModelWrapper)null; }, CacheType.Secure);
                RefreshToken = value;
            });
            var pFarmId = Task.Run(async () =>
            {
                var value = await CacheHelper.GetObject("FarmId", () => { return ""; }, CacheType.Secure);
                FarmId = value;
            });
            var pBaseUrl = Task.Run(async () =>
            {
                var value = await CacheHelper.GetObject("baseUrl", () => { return ""; }, CacheType.UserAccount);
                BaseUrl = value;
            });
            var pAppEnvironment = Task.Run(async () =>
            {
                // When no environment is cached, dev builds default to Dev and all others to Prod;
                // assigning through the property also updates the analytics log providers.
                var value = await CacheHelper.GetObject("AppEnvironment", () => { return AppConsts.IsDevMode() ? EnvironmentMode.Dev : EnvironmentMode.Prod; }, CacheType.UserAccount, false, EnvironmentMode.Beta);
                AppEnvironment = value;
            });
            var pAppVerbosityLevel = Task.Run(async () =>
            {
                var value = await CacheHelper.GetObject("AppVerbosityLevel", () => { return VerbosityLevel.Info; }, CacheType.UserAccount, false, VerbosityLevel.Info);
                AppVerbosityLevel = value;
            });
            var pFramMode = Task.Run(async () =>
            {
                var value = await CacheHelper.GetObject("FarmModePlan", () => { return FarmMode.Dairy; }, CacheType.UserAccount, false, FarmMode.Dairy);
                FarmModePlan = value;
            });

            // Must finish before the BaseUrl check below, because InitBaseUrlAsync picks its URL
            // from the AppEnvironment loaded here.
            await Task.WhenAll(pUserLoggedIn, pUserName, pAccessToken, pPassword, pFarmId, pBaseUrl, pAppEnvironment, pAppVerbosityLevel, pFramMode);

            var appTicker = Mvx.IoCProvider.Resolve<IIpTicker>();
            // No factory is given here, so the named defaultValue of true is what the ticker gets
            // when nothing is cached.
            var enableAppTicker = await CacheHelper.GetObject("DirectIpEnabled", null, CacheType.UserAccount, defaultValue: true);
            appTicker.IsEnable = enableAppTicker;

            // An empty cached URL (first run or after a reset) is rebuilt from the current
            // environment's reverse proxy URL.
            if (string.IsNullOrEmpty(BaseUrl))
            {
                await InitBaseUrlAsync();
            }
        }

        #endregion

        public string UserLanguageCode { get; set; }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        public string FarmId { get; private set; }

        /// <summary>
        /// True only when all three values are non-empty; ValidateAndRefreshToken uses this as its
        /// last fallback before giving up.
        /// </summary>
        public bool HasUserCredentials => !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(FarmId);

        public TokenModelWrapper AccessToken { get; private set; }

        public TokenModelWrapper RefreshToken { get; private set; }

        /// <summary>
        /// A wrapper whose token string is null or empty counts as no token.
        /// </summary>
        public bool HasAccessToken => AccessToken != null && !string.IsNullOrEmpty(AccessToken.Token);

        public bool HasRefreshToken => RefreshToken != null && !string.IsNullOrEmpty(RefreshToken.Token);

        public string BaseUrl { get; private set; }

        /// <summary>
        /// Every assignment, including the cache restore at startup, goes through this setter and
        /// so reconfigures the analytics log providers.
        /// </summary>
        public EnvironmentMode AppEnvironment
        {
            get { return _appEnvironment; }
            private set
            {
                _appEnvironment = value;
                AppServices.GetIocDependcy<IBizModelAnalyticService>().SetDefaultLogProviders(_appEnvironment);
            }
        }

        public VerbosityLevel AppVerbosityLevel { get; private set; }

        public SortingGateMetaDataModel SortingGateMetaData { get; set; }

        public DiscoveryModel DiscoveryModel { get; private set; }

        public FarmMode FarmModePlan { get; private set; }

        public LoginModel LoginData { get; set; }

        public string DeviceToken { get; set; }

        /// <summary>
        /// Builds the push tag from the upper-cased farm id and user name with spaces removed, e.g.
        /// FarmId "ab12" and UserName "user a" give "AB12_USERA"; both values must be non-null or
        /// this throws.
        /// </summary>
        public string TagDistributeAlertPush => FarmId.ToUpper() + "_" + UserName.Replace(" ", "").ToUpper();

        /// <summary>
        /// Same tag as above with "_Trial" appended, e.g. "AB12_USERA_Trial".
        /// </summary>
        public string TagTrialPlanPush => FarmId.ToUpper() + "_" + UserName.Replace(" ", "").ToUpper() + "_Trial";

        public bool IsUserLoggedIn { get; private set; }

        public FarmMode? ForceFarmMode { get; set; }

        public Version ServerVersion { get; private set; }

        /// <summary>
        /// Completes once the cached settings have been loaded and any missing BaseUrl has been
        /// filled in.
        /// </summary>
        public Task AsyncInitializer { get; }

        #region DataFetcher

        /// <summary>
        /// Returns the reverse proxy root for Beta, Prod or Dev, and null for any other environment
        /// value.
        /// </summary>
        public string GetReverseProxyBaseUrl()
        {
            switch (AppEnvironment)
            {
                case EnvironmentMode.Beta:
                    return "https://proxy-beta.example/ReverseProxy/rest/api";

                case EnvironmentMode.Prod:
                    return "https://proxy.example/ReverseProxy/rest/api";

                case EnvironmentMode.Dev:
                    return "https://proxy-dev.example/ReverseProxy/rest/api";

                default:
                    return null;
            }
        }

        #endregion


        /// <summary>
        /// Chosen the same way as the reverse proxy URL; unknown environments give null.
        /// </summary>
        public string GetImsBaseUrl()
        {
            switch (AppEnvironment)
            {
                case EnvironmentMode.Beta:
                    return "https://ims-beta.example/api/v2";

                case EnvironmentMode.Prod:
                    return "https://ims.example/api/v2";

                case EnvironmentMode.Dev:
                    return "https://ims-dev.example/api/v2";

                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets the cache to default and checks if BaseUrl is empty, resetting to set() default
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="farmId"></param>
        /// <returns></returns>
        public async Task SetLocalSetting(string userName, string password, string farmId)
        {
            // Memory is updated first so the cache writes below store the new values; the farm id
            // is lower-cased before it is stored.
            Password = password;
            UserName = userName;
            FarmId = farmId.ToLower();

            var pUserName = CacheHelper.InsertObject("UserName", UserName, CacheType.Secure);
            var pPassword = CacheHelper.InsertObject("Password", Password, CacheType.Secure);
            var pFarmId = CacheHelper.InsertObject("FarmId", FarmId, CacheType.Secure);
            // Writes the current BaseUrl even when it is empty; in that case InitBaseUrlAsync
            // below overwrites it with the proxy URL.
            var pBaseUrl = CacheHelper.InsertObject("baseUrl", BaseUrl, CacheType.UserAccount);
            var pAppEnvironment = CacheHelper.InsertObject("AppEnvironment", AppEnvironment, CacheType.UserAccount);
            var pAppVerbosityLevel = CacheHelper.InsertObject("AppVerbosityLevel", AppVerbosityLevel, CacheType.UserAccount);
            await Task.WhenAll(pUserName, pPassword, pFarmId, pBaseUrl, pAppEnvironment, pAppVerbosityLevel);

            if (string.IsNullOrEmpty(BaseUrl))
            {
                await InitBaseUrlAsync();
            }
        }

        /// <summary>
        /// Sets the base URL and inits the cache
        /// </summary>
        private async Task InitBaseUrlAsync()
        {
            // Each known mode re-applies itself, which sets and persists BaseUrl for it; any other
            // value is replaced by Dev.
            switch (AppEnvironment)
            {
                case EnvironmentMode.Beta:
                    await SetEnvironmentMode(EnvironmentMode.Beta);
                    break;

                case EnvironmentMode.Prod:
                    await SetEnvironmentMode(EnvironmentMode.Prod);
                    break;

                case EnvironmentMode.Dev:
                    await SetEnvironmentMode(EnvironmentMode.Dev);
                    break;

                default:
                    await SetEnvironmentMode(EnvironmentMode.Dev);
                    break;
            }
        }

        private async Task SetFarmMode(FarmMode farmMode)
        {
            // A non-null ForceFarmMode overrides the server's plan in memory, e.g. ForceFarmMode
            // Dairy with a server value of another mode leaves FarmModePlan as Dairy, while the
            // cache still receives farmMode as passed.
            FarmModePlan = ForceFarmMode ?? farmMode;
            await CacheHelper.InsertObject("FarmModePlan", farmMode, CacheType.UserAccount);
        }

        /// <summary>
        /// Changes memory only; nothing is written to the cache here.
        /// </summary>
        public void SetUserCredentials(string userName, string password, string farmId)
        {
            UserName = userName;
            Password = password;
            FarmId = farmId.ToLower();
        }

        public async Task<IWebResult> Login(string userName, string password, string farmId)
        {
            SetUserCredentials(userName, password, farmId);
            // The request carries the farm id upper-cased, while FarmId keeps the lower-cased
            // form.
            var resultLoginToken = await _lazyDataService.Value.GetLoginToken(new LoginRequestModel(userName, password, farmId.ToUpper()));
            var result = (IWebResult)resultLoginToken;

            // Both tokens are replaced only when the call succeeded with data;
            // GetTokenAuthentication turns an empty token string into null before it is stored.
            if (resultLoginToken.SucessWithData)
            {
                await SetAccessToken(GetTokenAuthentication(resultLoginToken.Data.AccessToken, TokenType.Bearer));
                await SetRefreshToken(GetTokenAuthentication(resultLoginToken.Data.RefreshToken, TokenType.Bearer));
            }
            else
            {
                // A TooManyRequests status shows the lock error and leaves AccessToken as it was;
                // any other failure clears the in-memory access token.
                if(resultLoginToken.StatusCode.HasValue && resultLoginToken.StatusCode.Value == (HttpStatusCode)AppConsts.ResponseStatusCode.TooManyRequests)
                {
                    ShowErrorUserLockFor15Minutes();
                }
                else
                {
                    // Only the in-memory token is cleared; the cached "AccessToken" entry is not
                    // rewritten here.
                    AccessToken = null;
                }
            }

            // Credentials and settings are persisted whether or not the login succeeded.
            var pUserName = CacheHelper.InsertObject("UserName", UserName, CacheType.Secure);
            var pPassword = CacheHelper.InsertObject("Password", Password, CacheType.Secure);
            var pFarmId = CacheHelper.InsertObject("FarmId", FarmId, CacheType.Secure);
            var pBaseUrl = CacheHelper.InsertObject("baseUrl", BaseUrl, CacheType.UserAccount);
            var pAppEnvironment = CacheHelper.InsertObject("AppEnvironment", AppEnvironment, CacheType.UserAccount);
            var pAppVerbosityLevel = CacheHelper.InsertObject("AppVerbosityLevel", AppVerbosityLevel, CacheType.UserAccount);
            await Task.WhenAll(pUserName, pPassword, pFarmId, pBaseUrl, pAppEnvironment);

            // Same fallback as in SetLocalSetting: an empty BaseUrl is rebuilt from the current
            // environment.
            if (string.IsNullOrEmpty(BaseUrl))
            {
                await InitBaseUrlAsync();
            }

            // The token response is returned as IWebResult so callers can check SucessWithData and
            // StatusCode.
            return result;
        }

        public async Task<WebResult<LoginModel>> GetConfiguration()
        {
            var successLogin = false;

            var bizModelRepo = AppServices.GetIocDependcy<IBizModelRepository>();
            var localizationService = AppServices.GetIocDependcy<ILocalizationService>();
            var analyticService = AppServices.GetIocDependcy<IAnalyticService>();

            // init app analytic
            var loginDetails = $"{UserName}_{FarmId}_{AppEnvironment}";
            // The identifier joins user name, farm id and environment with underscores, and it is
            // set on the log service and the error reporting provider before the configuration
            // request.
            if (!string.IsNullOrEmpty(loginDetails))
            {
                _logService.SetDeviceString("$user", loginDetails);
                AppServices.GetIocDependcy<IRaygunProvider>().SetIdentifier(loginDetails);
            }

            _logService.Info("LOGIN", $"Try Login...");

            // Any error or empty payload skips all the setup below and only logs a warning.
            var resConfiguration = await _lazyDataService.Value.GetConfiguration();

            if (!resConfiguration.HasError && resConfiguration.HasData)
            {
                LoginData = resConfiguration.Data;
                // LED operation stays on only if the server enabled it, reports support, and the
                // repository is not in suspend mode, e.g. enabled true, supported true, suspended
                // true gives false; this step can never turn it on.
                LoginData.IsLedOperationEnabled &= LoginData.IsLedOperationSupported && !bizModelRepo.IsSuspendMode;

                //External users have sorting and LED operation disabled
                if (LoginData.User.FarmRole == FarmRole.ExternalUser)
                {
                    // Applied after the combination above so that external users always end with
                    // LED and sorting off.
                    LoginData.IsLedOperationEnabled = false;
                    LoginData.IsSortingEnabled = false;
                }

                // The Version constructor throws on a malformed DisplayVersion, and that exception
                // is not caught in this method.
                ServerVersion = new Version(LoginData.DisplayVersion);

                // Supported view models are set from the server version before the farm mode and
                // language are applied.
                VersioningService.InitSupportedViewModels(ServerVersion);
                await SetFarmMode(LoginData.FarmMode);

                // A language stored for the user account takes priority; the server's
                // MessagingLanguage is used only when none is cached.
                var userLanguageCode = await CacheHelper.GetObject<string>("UserLanguage", null, CacheType.UserAccount);
                if (string.IsNullOrEmpty(userLanguageCode))
                {
                    userLanguageCode = resConfiguration.Data.User.MessagingLanguage;
                }

                await localizationService.LoadTextProvider(userLanguageCode, true, false);

                // Sorting metadata is fetched only when sorting is still enabled after the
                // external-user rule above.
                if (LoginData.IsSortingEnabled)
                {
                    var resSortingGateMetaData = await _lazyDataService.Value.GetSortingGateMetaData();
                    // A failed metadata request sets the property to null; when sorting is
                    // disabled the previous value is kept.
                    SortingGateMetaData = resSortingGateMetaData.SucessWithData ? resSortingGateMetaData.Data : null;
                }

                analyticService.SetAnalyticHeader();
                successLogin = true;
            }
            else
            {
                _logService.Warn("LOGIN", $"GetConfiguration failed");
            }

            if (successLogin)
            {
                _logService.Info("LOGIN", $"Logged In");
                // Password and UserId are left out of the LoginData dump written to the log.
                var propertiesToIgnore = new List<PropertyInfo>()
                {
                    typeof(UserModel).GetProperty(nameof(UserModel.Password)),
                    typeof(UserModel).GetProperty(nameof(UserModel.UserId)),
                };
                _logService.Info("LOGIN", $"LoginData:\n" + LoginData.AsString("\n",propertiesToIgnore));

                // The logged-in flag is set and persisted only on success; a failed configuration
                // leaves IsUserLoggedIn as it was.
                IsUserLoggedIn = true;
                await CacheHelper.InsertObject("UserLoggedIn", IsUserLoggedIn, CacheType.Secure);
            }

            return resConfiguration;
        }

        /// <summary>
        /// Logout
        /// </summary>
        /// <param name="isLogoutUserIntended">If the user initiated the logout and not an automatic logout due to communication problem.</param>
        public async Task Logout(bool isLogoutUserIntended = false)
        {
            // Listening is stopped before any state is cleared.
            Mvx.IoCProvider.Resolve<IApplicationContextService>().StopListening();
            _logService.Info("LOGIN", $"Stopped listening");

            if (!Mvx.IoCProvider.Resolve<IApplicationProvider>().CheckIfSimulator())
            {
                _logService.Info("LOGIN", $"Unregistered from push service");
            }

            // Persisted to the secure cache before ClearCache runs below.
            IsUserLoggedIn = false;
            await CacheHelper.InsertObject("UserLoggedIn", IsUserLoggedIn, CacheType.Secure);

            LoginData = null;

            // An automatic logout keeps the password, so ValidateAndRefreshToken can still log in
            // again with HasUserCredentials.
            if (isLogoutUserIntended)
            {
                Password = string.Empty;

                // We clear the password when the user intends to logout.
                await CacheHelper.InsertObject("Password", string.Empty, CacheType.Secure);
            }

            await CacheHelper.ClearCache();

            var appRepository = Mvx.IoCProvider.Resolve<IAppRepository>();
            // When the main view model exists it is closed; otherwise the app navigates straight
            // to the login view.
            if (appRepository.MainVm != null)
            {
                await appRepository.MainVm.CloseMainViewModel();
            }
            else
            {
                await Mvx.IoCProvider.Resolve<INavigationService>().NavigateToView(ViewModelType.LoginViewModel);
            }

            // Tokens are dropped in memory last, after navigation has started.
            AccessToken = null;
            RefreshToken = null;
            _logService.Info("LOGIN", $"Logout");
        }

        public async Task<bool> ValidateAndRefreshToken(bool moveToLoginViewIfFailed)
        {
            var tokenIsValid = false;
            // Only bearer access tokens are checked with the server, and any error in the
            // validation result counts as invalid.
            if (HasAccessToken && AccessToken.TypeOfToken == TokenType.Bearer)
            {
                var resultUserData = await _lazyDataService.Value.GetTokenValidation();
                tokenIsValid = !resultUserData.HasError;
            }

            if (!tokenIsValid)
            {
                // Order of fallbacks: validate the access token, else use the refresh token, else
                // log in again with the stored credentials; if none is available the result stays
                // false.
                if (HasRefreshToken)
                {
                    var webRefresh = await _lazyDataService.Value.UpdateToken(new RefreshModel()
                        { RefreshToken = RefreshToken.Token });
                    if (webRefresh.SucessWithData)
                    {
                        await SetAccessToken(GetTokenAuthentication(webRefresh.Data.AccessToken, TokenType.Bearer));
                        await SetRefreshToken(
                            GetTokenAuthentication(webRefresh.Data.RefreshToken, TokenType.Bearer));
                    }
                    // A failed refresh keeps the old tokens in memory and reports false.
                    tokenIsValid = webRefresh.SucessWithData;
                }
                else if (HasUserCredentials)
                {
                    // Login also rewrites the cached credentials and tokens on success.
                    var loginResult = await Login(UserName, Password, FarmId);
                    tokenIsValid = loginResult.SucessWithData;
                }
            }

            // Forces logout and the login screen only when the caller asked for it and a session
            // existed; Logout is called without intent, so the password is kept.
            if (moveToLoginViewIfFailed && !tokenIsValid && IsUserLoggedIn)
            {
                await Logout();
                await AppServices.GetIocDependcy<INavigationService>()
                    .NavigateToView(ViewModelType.LoginViewModel, new InitParams());
            }
            return tokenIsValid;
        }

        /// <summary>
        /// With saveToCache false the change lives in memory only, so the next startup restores the
        /// previously cached URL.
        /// </summary>
        public async Task SetBaseUrl(string url, bool saveToCache)
        {
            BaseUrl = url;
            if (saveToCache)
            {
                await CacheHelper.InsertObject("baseUrl", BaseUrl, CacheType.UserAccount);
            }
        }

        /// <summary>
        /// Always persisted; gives null for an environment without a proxy URL.
        /// </summary>
        public async Task SetReverseProxyBaseUrl()
        {
            BaseUrl = GetReverseProxyBaseUrl();
            await CacheHelper.InsertObject("baseUrl", BaseUrl, CacheType.UserAccount);
        }

        /// <summary>
        /// The initializer does not read "DiscoveryModel" back, so after a restart the property is
        /// null until this is called again.
        /// </summary>
        public async Task SetLastDiscoveryMessage(DiscoveryModel discoveryModel)
        {
            DiscoveryModel = discoveryModel;
            await CacheHelper.InsertObject("DiscoveryModel", discoveryModel, CacheType.UserAccount);
        }

        /// <summary>
        /// Beta and Dev share the dev hub endpoint; Prod and any other value use the production
        /// one.
        /// </summary>
        public string GetPushNotificationConnectionString()
        {
            switch (AppEnvironment)
            {
                case EnvironmentMode.Prod:
                    return "Endpoint=sb://notification-prod.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<PROD_SHARED_ACCESS_KEY>";
                case EnvironmentMode.Beta:
                case EnvironmentMode.Dev:
                    return "Endpoint=sb://notification-dev.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<DEV_SHARED_ACCESS_KEY>";
                default:
                    return "Endpoint=sb://notification-prod.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<PROD_SHARED_ACCESS_KEY>";
            }
        }

        /// <summary>
        /// Picked with the same rule as the connection string so the hub name and endpoint always
        /// match.
        /// </summary>
        public string GetPushNotificationHubName()
        {
            switch (AppEnvironment)
            {
                case EnvironmentMode.Prod:
                    return "NotificationProd";
                case EnvironmentMode.Beta:
                case EnvironmentMode.Dev:
                    return "NotificationDev";
                default:
                    return "NotificationProd";
            }
        }

        /// <summary>
        /// AppEnvironment must be set before GetReverseProxyBaseUrl runs, otherwise the URL of the
        /// previous environment would be stored.
        /// </summary>
        public async Task SetEnvironmentMode(EnvironmentMode environmentMode)
        {
            AppEnvironment = environmentMode;
            await CacheHelper.InsertObject("AppEnvironment", AppEnvironment, CacheType.UserAccount);
            var url = GetReverseProxyBaseUrl();
            await SetBaseUrl(url, true);
        }

        /// <summary>
        /// Keeps memory and the secure cache in step for the password.
        /// </summary>
        private async Task SetPassword(string password)
        {
            Password = password;
            await CacheHelper.InsertObject("Password", password, CacheType.Secure);
        }

        /// <summary>
        /// A null token is stored as null in both memory and the cache.
        /// </summary>
        private async Task SetAccessToken(TokenModelWrapper tokenModel)
        {
            AccessToken = tokenModel;
            await CacheHelper.InsertObject("AccessToken", AccessToken, CacheType.Secure);
        }

        /// <summary>
        /// Writes under "RefershToken", the same key the initializer reads; renaming either side
        /// would lose the cached refresh token.
        /// </summary>
        private async Task SetRefreshToken(TokenModelWrapper tokenModel)
        {
            RefreshToken = tokenModel;
            await CacheHelper.InsertObject("RefershToken", RefreshToken, CacheType.Secure);
        }

        /// <summary>
        /// Returns null for a null or empty token, so HasAccessToken and HasRefreshToken report
        /// false for it.
        /// </summary>
        private TokenModelWrapper GetTokenAuthentication(string token, TokenType tokenType)
        {
            TokenModelWrapper tokenModel = null;
            if (!string.IsNullOrEmpty(token))
            {
                tokenModel = new TokenModelWrapper(token, tokenType);
            }
            return tokenModel;
        }

        /// <summary>
        /// Stops quietly when the auth status call does not succeed with data; exceptions,
        /// including a malformed version string, are logged and send the user to the login view.
        /// </summary>
        public async Task GetServerInfo()
        {
            // Starts at the supported cap and can only be lowered by the server version below.
            var minimalVersion = new Version(SupportedServerVersion);

            try
            {
                _logService.Info("DEBUG", $"Mobile Version:{MobileVersion}");
                var webResult = await _lazyDataService.Value.GetAuthStatus();
                if (webResult.SucessWithData)
                {
                    ServerVersion = new Version(webResult.Data.ServerVersion);

                    VersioningService.InitSupportedViewModels(ServerVersion);

                    // VersioningService has already been set up with the raw version; the mapping
                    // below only affects the comparison and the route lookup.
                    if (ServerVersion.Major == 19 && ServerVersion.Minor == 100)
                    {
                        // Version "19.100.16" should be evaluated as 20.1.x version.
                        ServerVersion = Version.Parse(SupportedServerVersion20_1);
                    }

                    // The route version is the smaller of server and cap, e.g. server 19.50.3
                    // gives "19.50", server 21.2.0 stays at "20.1", and the mapped 19.100 server
                    // gives "20.1"; ToString(2) keeps only major and minor.
                    if (ServerVersion < minimalVersion)
                    {
                        minimalVersion = ServerVersion;
                    }

                    var pageResult = await _lazyDataService.Value.GetAllRoutesForServerVersion(minimalVersion.ToString(2));

                    if (pageResult.SucessWithData)
                    {
                        // Data may be null, in which case HomePageUrl becomes null rather than an
                        // empty list.
                        HomePageUrl = pageResult.Data?.Result;
                    }
                    else
                    {
                        // Without a route list the app returns to the login view with its
                        // navigation stack cleared.
                        await NavigateToLoginView();
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure in the steps above is logged before the same redirect to login.
                _logService.HandleException(exception);
                await NavigateToLoginView();
            }
        }

        /// <summary>
        /// Unknown environments give null, like the other URL getters.
        /// </summary>
        public string GetDataFetcherUrl()
        {
            switch ( AppEnvironment )
            {
                case EnvironmentMode.Beta:
                    return "https://data-fetcher-beta.example";
                case EnvironmentMode.Prod:
                    return "https://data-fetcher.example";
                case EnvironmentMode.Dev:
                    return "https://data-fetcher-dev.example";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Clears the navigation stack and passes no login parameters.
        /// </summary>
        private Task NavigateToLoginView()
        {
            return Mvx.IoCProvider.Resolve<INavigationService>().NavigateAndClearStack<LoginParameter>(ViewModelType.LoginViewModel, null);
        }

        /// <summary>
        /// Title, body and bold text come from translation keys built from
        /// ErrorTypes.LoginIn15Minutes with the suffixes _Title, _Body and _BoldBody.
        /// </summary>
        private void ShowErrorUserLockFor15Minutes()
        {
            var msgTitle =  TextSourceValueConverter.Instance.GetTranslation($"Enum_ErrorTypes_{ErrorTypes.LoginIn15Minutes}_Title");
            var msgBody = TextSourceValueConverter.Instance.GetTranslation($"Enum_ErrorTypes_{ErrorTypes.LoginIn15Minutes}_Body");
            var msgBold = TextSourceValueConverter.Instance.GetTranslation($"Enum_ErrorTypes_{ErrorTypes.LoginIn15Minutes}_BoldBody");
            Mvx.IoCProvider.Resolve<INotifyUserProvider>().ShowError(msgTitle, msgBody, "GuardianSans-Medium", "GuardianSans-Light", "caution", msgBold);
        }

    }
}
