using System;
using System.Threading.Tasks;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Observers.IP;
using MvvmCross;
using Newtonsoft.Json;

namespace Seldetro.Core.Services
{
    /// <summary>
    /// Starts and stops what runs while the app is in front: the IP ticker with its observers, the
    /// outbox polling, UDP discovery and the push registration.
    /// </summary>
    public class ApplicationContextService : IApplicationContextService
    {
        private readonly BaseUrlObserver _baseUrlObserver = new BaseUrlObserver();
        private readonly IpIconObserver _ipIconObserver = new IpIconObserver();

        private IIpTicker _ipTicker;
        private IIpTicker IpTicker => _ipTicker ?? (_ipTicker = Mvx.IoCProvider.Resolve<IIpTicker>());

        private ILoginService _loginService;
        private ILoginService LoginService => _loginService ?? (_loginService = Mvx.IoCProvider.Resolve<ILoginService>());

        private ILocalCacheService _localCacheService;
        private ILocalCacheService LocalCacheService => _localCacheService ?? (_localCacheService = Mvx.IoCProvider.Resolve<ILocalCacheService>());

        private ILogService _logService;
        private ILogService LogService => _logService ?? (_logService = Mvx.IoCProvider.Resolve<ILogService>());

        public bool IsOnBackground { get; set; }

        public Task Init()
        {
            SubscribeIpObservers();
            return Task.CompletedTask;
        }

        public async Task StartListening()
        {
            try
            {
                StartListeningIpTicker();

                // The outbox poller runs until StopListening, so it is not awaited here.
                LocalCacheService.StartListening().SafeFireAndForget(false, LogService.HandleException);

                Mvx.IoCProvider.Resolve<IUDPProvider>().StartListening();

                if (LoginService.IsUserLoggedIn && !Mvx.IoCProvider.Resolve<IApplicationProvider>().CheckIfSimulator())
                {
                    await Mvx.IoCProvider.Resolve<IPushNotificationProvider>().RegisterToPushService();
                }
            }
            catch (Exception e)
            {
                LogService.HandleException(e);
            }
        }

        public void StartListeningIpTicker()
        {
            SubscribeIpObservers();
            IpTicker.Start();
        }

        /// <summary>
        /// The push registration is kept, so notifications still arrive while the app is in the
        /// background.
        /// </summary>
        public void StopListening()
        {
            try
            {
                IpTicker.Stop();
                LocalCacheService.StopListening();
                Mvx.IoCProvider.Resolve<IUDPProvider>().StopListening();
            }
            catch (Exception e)
            {
                LogService.HandleException(e);
            }
        }

        public void UpdateDiscoveryInfo(string message, string IP)
        {
            try
            {
                var discoveryModel = JsonConvert.DeserializeObject<DiscoveryModel>(message);
                if (discoveryModel == null)
                    return;

                discoveryModel.IP = IP;
                discoveryModel.LastDiscovery = DateTime.Now;

                LoginService.SetLastDiscoveryMessage(discoveryModel).SafeFireAndForget(false, LogService.HandleException);
            }
            catch (Exception e)
            {
                LogService.HandleException(e);
            }
        }

        /// <summary>
        /// The ticker adds an observer only once, so this can run on every start.
        /// </summary>
        private void SubscribeIpObservers()
        {
            IpTicker.Subscribe(_baseUrlObserver);
            IpTicker.Subscribe(_ipIconObserver);
        }
    }
}
