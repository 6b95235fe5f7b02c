/*
 * Gives app-wide access to services, each resolved lazily from the MvvmCross container on the
 * first read of its property and then cached in a private backing field. The ref overload of
 * GetIocDependcy uses TryResolve, so a service that is not registered yet yields null and is tried
 * again on the next read. Once a service is cached, the same instance is returned for the life of
 * this object, even if the container registration changes later. There is no locking, so
 * concurrent first reads may each resolve.
 */
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.Infra
{
    public class AppServices : IAppServices
    {
        /// <summary>
        /// The backing fields stay null until their first successful resolve and are written only
        /// through the ref overload below.
        /// </summary>
        IApplicationProvider _applicationProvider;
        IDataService _dataService;
        INotifyUserProvider _notifyUserProvider;
        ILogService _logService;
        ILoginService _loginService;
        INetworkService _networkService;
        IDeviceInfoProvider _deviceProvider;
        ICompatibilityService _compatibiltyService;
        IAppRepository appRepository;
        IApplicationContextService _applicationContextService;
        IAnalyticService _analyticProvider;
        INetworkProvider _networkProvider;
        IBizModelRepository _bizModelRepository;
        IBizModelAnalyticService _analyticBizModelProvider;
        IMvxMessenger _mvxMessenger;
        ILocalCacheService _cacheService;
        IBugfenderProvider _dugfenderProvide;
        IDebugTraceProvider _debugTraceProvider;
        IDateTimeProvider _dateTimeProvider;
        IShareFileProvider _shareFileProvider;
        IWorkingListService _workingListService;
        ILocalizationService _localizationService;
        INavigationService _navigationService;

        /// <summary>
        /// The field is passed by ref, so TryResolve writes the resolved instance straight into the
        /// caller's backing field. Once the field is non-null the container is no longer consulted.
        /// If resolution fails, the field stays empty, the property returns null, and the next read
        /// tries again.
        /// </summary>
        public static T GetIocDependcy<T>(ref T member) where T : class
        {
            if (member == null)
                Mvx.IoCProvider.TryResolve<T>(out member);

            return member;
        }
        /// <summary>
        /// This overload does not cache. It resolves on every call and, unlike the ref overload,
        /// fails with an exception when the type is not registered.
        /// </summary>
        public static T GetIocDependcy<T>() where T : class
        {
            return Mvx.IoCProvider.Resolve<T>();
        }
        /// <summary>
        /// Each property passes its own backing field, so each service is cached independently of
        /// the others.
        /// </summary>
        public IApplicationProvider ApplicationProvider => GetIocDependcy<IApplicationProvider>(ref _applicationProvider);
        public IDataService DataService => GetIocDependcy<IDataService>(ref _dataService);
        public INotifyUserProvider NotifyUserProvider => GetIocDependcy<INotifyUserProvider>(ref _notifyUserProvider);
        public ILogService LogService => GetIocDependcy<ILogService>(ref _logService);
        public ILoginService LoginService => GetIocDependcy<ILoginService>(ref _loginService);
        public INetworkService NetworkService => GetIocDependcy<INetworkService>(ref _networkService);
        public IDeviceInfoProvider DeviceProvider => GetIocDependcy<IDeviceInfoProvider>(ref _deviceProvider);
        public ICompatibilityService CompatibiltyService => GetIocDependcy<ICompatibilityService>(ref _compatibiltyService);
        public IAppRepository AppRepository => GetIocDependcy<IAppRepository>(ref appRepository);
        public IApplicationContextService ApplicationContextService => GetIocDependcy<IApplicationContextService>(ref _applicationContextService);
        public IAnalyticService AnalyticProvider => GetIocDependcy<IAnalyticService>(ref _analyticProvider);
        public INetworkProvider NetworkProvider => GetIocDependcy<INetworkProvider>(ref _networkProvider);
        public IBizModelRepository BizModelRepository => GetIocDependcy<IBizModelRepository>(ref _bizModelRepository);
        public IBizModelAnalyticService AnalyticBizModelProvider => GetIocDependcy<IBizModelAnalyticService>(ref _analyticBizModelProvider);
        public IMvxMessenger MvxMessenger => GetIocDependcy<IMvxMessenger>(ref _mvxMessenger);
        public ILocalCacheService CacheService => GetIocDependcy<ILocalCacheService>(ref _cacheService);
        public IBugfenderProvider BugfenderProvider => GetIocDependcy<IBugfenderProvider>(ref _dugfenderProvide);
        public IDebugTraceProvider DebugTraceProvider => GetIocDependcy<IDebugTraceProvider>(ref _debugTraceProvider);
        public IDateTimeProvider DateTimeProvider => GetIocDependcy<IDateTimeProvider>(ref _dateTimeProvider);
        public IShareFileProvider ShareFileProvider => GetIocDependcy<IShareFileProvider>(ref _shareFileProvider);
        public IWorkingListService WorkingListService => GetIocDependcy<IWorkingListService>(ref _workingListService);
        public ILocalizationService LocalizationService => GetIocDependcy<ILocalizationService>(ref _localizationService);
        public INavigationService NavigationService => GetIocDependcy<INavigationService>(ref _navigationService);
    }
}
