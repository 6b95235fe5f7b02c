using System;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.IProviders;
using Seldetro.Core.Observers.IP;
using Seldetro.Core.Providers;
using Seldetro.Core.Repositories;
using Seldetro.Core.Services;
using Seldetro.Core.Services.ApiServices;
using Seldetro.Core.ViewModels;
using MvvmCross;
using MvvmCross.ViewModels;

namespace Seldetro.Core
{
    /// <summary>
    /// Registers the app's services and starts on the splash. Every service is constructed on
    /// first resolve; the start duties at the end resolve the log, localization and wand services,
    /// so the platform providers must be registered before Initialize runs (Setup.CreateApp does
    /// that).
    /// </summary>
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            var ioc = Mvx.IoCProvider;

            // Logging first: nearly every service resolves it from its first moment.
            ioc.LazyConstructAndRegisterSingleton<ILogService, LogService>();
            ioc.LazyConstructAndRegisterSingleton<IDebugTraceProvider, DebugTraceProvider>();
            ioc.LazyConstructAndRegisterSingleton<IDevEnvAnalyticProvider, DevEnvAnalyticProvider>();

            // What the login service needs while it loads its cached settings.
            ioc.LazyConstructAndRegisterSingleton<IAnalyticService, AnalyticService>();
            ioc.LazyConstructAndRegisterSingleton<IBizModelAnalyticService, BizModelAnalyticService>();
            ioc.LazyConstructAndRegisterSingleton<IIpTicker, IpTicker>();
            ioc.LazyConstructAndRegisterSingleton<IWifiService, WifiService>();
            ioc.LazyConstructAndRegisterSingleton<IDataService, DataService>();

            ioc.LazyConstructAndRegisterSingleton<IHttpService, HttpService>();
            ioc.LazyConstructAndRegisterSingleton<ILoginService, LoginService>();

            // Each API interface maps to its own class; DataService forwards to these.
            ioc.LazyConstructAndRegisterSingleton<IApiService, ApiService>();
            ioc.LazyConstructAndRegisterSingleton<ICardsApiService, CardsApiService>();
            ioc.LazyConstructAndRegisterSingleton<ICowCardApiService, CowCardApiService>();
            ioc.LazyConstructAndRegisterSingleton<IDashboardApiService, DashboardApiService>();
            ioc.LazyConstructAndRegisterSingleton<IEntityApiService, EntityApiService>();
            ioc.LazyConstructAndRegisterSingleton<IGroupCardApiService, GroupCardApiService>();
            ioc.LazyConstructAndRegisterSingleton<IGroupRoutineApiService, GroupRoutineApiService>();
            ioc.LazyConstructAndRegisterSingleton<ILedOperationApiService, LedOperationApiService>();
            ioc.LazyConstructAndRegisterSingleton<IReportsAndListsApiService, ReportsAndListsApiService>();
            ioc.LazyConstructAndRegisterSingleton<ISetupApiService, SetupApiService>();
            ioc.LazyConstructAndRegisterSingleton<ISireApiService, SireApiService>();
            ioc.LazyConstructAndRegisterSingleton<ISortingApiService, SortingApiService>();
            ioc.LazyConstructAndRegisterSingleton<IWorkingListApiService, WorkingListApiService>();
            ioc.LazyConstructAndRegisterSingleton<ITerminalApiService, TerminalApiService>();
            ioc.LazyConstructAndRegisterSingleton<IDataFetcherService, DataFetcherService>();
            ioc.LazyConstructAndRegisterSingleton<ILocalCacheService, LocalCacheService>();

            ioc.LazyConstructAndRegisterSingleton<ILocalizationService, LocalizationService>();
            ioc.LazyConstructAndRegisterSingleton<INavigationService, NavigationService>();
            ioc.LazyConstructAndRegisterSingleton<INetworkService, NetworkService>();
            ioc.LazyConstructAndRegisterSingleton<IWandService, WandService>();
            ioc.LazyConstructAndRegisterSingleton<IWorkingListService, WorkingListService>();
            ioc.LazyConstructAndRegisterSingleton<IAppRepository, AppRepository>();
            ioc.LazyConstructAndRegisterSingleton<IBizModelRepository, BizModelRepository>();
            ioc.LazyConstructAndRegisterSingleton<ICompatibilityService, CompatibilityService>();
            ioc.LazyConstructAndRegisterSingleton<IApplicationContextService, ApplicationContextService>();

            // Navigation finds view models only through this table; the server version replaces
            // it after login.
            VersioningService.InitSupportedViewModels(new Version(AppConsts.VersionNumber.V1_0));

            // The cached or bundled texts; nothing is downloaded here, so it also works offline.
            ioc.Resolve<ILocalizationService>().InitializeAsync().SafeFireAndForget(false, ex => ioc.Resolve<ILogService>().HandleException(ex));
            // Looks for a paired wand; without one the wand menu items stay hidden.
            ioc.Resolve<IWandService>().Initialize();

            RegisterAppStart<SplashViewModel>();
        }
    }
}
