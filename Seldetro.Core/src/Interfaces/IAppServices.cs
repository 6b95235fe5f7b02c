/*
 * Bundles the application's shared services, providers and repositories into one object exposed
 * through read-only properties, so a consumer takes a single dependency instead of many. It pairs
 * the MvvmCross messenger with app-level services such as login, network, cache, localization and
 * navigation. It also exposes repositories for app and business-model state.
 */
namespace Seldetro.Core.Interfaces
{
    using Seldetro.Core.IProviders;
    using MvvmCross.Plugin.Messenger;

    public interface IAppServices
    {
        IMvxMessenger MvxMessenger { get; }

        IDataService DataService { get; }

        // services
        ILogService LogService { get; }

        ILoginService LoginService { get; }

        INetworkService NetworkService { get; }

        ICompatibilityService CompatibiltyService { get; }

        IApplicationContextService ApplicationContextService { get; }

        ILocalCacheService CacheService { get; }

        IWorkingListService WorkingListService { get; }

        ILocalizationService LocalizationService { get; }

        INavigationService NavigationService { get; }

        /// <summary>
        /// providers
        /// </summary>
        IApplicationProvider ApplicationProvider { get; }

        INotifyUserProvider NotifyUserProvider { get; }

        IDeviceInfoProvider DeviceProvider { get; }

        /// <summary>
        /// This property is typed as IAnalyticService, whereas AnalyticBizModelProvider below is
        /// typed as IBizModelAnalyticService.
        /// </summary>
        IAnalyticService AnalyticProvider { get; }

        INetworkProvider NetworkProvider { get; }

        IBizModelAnalyticService AnalyticBizModelProvider { get; }

        IBugfenderProvider BugfenderProvider { get; }

        IDebugTraceProvider DebugTraceProvider { get; }

        IDateTimeProvider DateTimeProvider { get; }

        IShareFileProvider ShareFileProvider { get; }

        // repositories
        IAppRepository AppRepository { get; }

        IBizModelRepository BizModelRepository { get; }
    }
}
