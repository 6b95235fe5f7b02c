/*
 * Switches the app between a direct server address and the reverse proxy according to Wi-Fi
 * quality, and broadcasts the chosen address to subscribed observers. Start hooks the Wi-Fi
 * quality event and runs a first check on a background task. Each check tries a direct address
 * when quality is good and falls back to the proxy when it is not. A direct address comes from the
 * cache if it answers a reachability test; otherwise it comes from the server's network
 * configuration, which is then cached. Stop unhooks the event and always announces the proxy.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.System.Login;
using Seldetro.Core.Observers.Base;
using MvvmCross;

namespace Seldetro.Core.Observers.IP
{
    public class IpTicker : IIpTicker
    {
        #region Constants
        const int WifiQualityCheckDelayInMilliseconds = 10000;
        #endregion

        #region Fields
        /// <summary>
        /// Guarded by locking on the list itself in Subscribe, UnSubscribe and Notify. The same
        /// instance is shared with every UnSubscriber handed out.
        /// </summary>
        private readonly List<IObserver<string>> _observers = new List<IObserver<string>>();
        private readonly ILogService _logService;
        #endregion

        #region Constructor
        public IpTicker()
        {
            _logService = Mvx.IoCProvider.Resolve<ILogService>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// When false, Start only logs and never hooks the Wi-Fi event, so no direct address is
        /// ever tried.
        /// </summary>
        public bool IsEnable { get; set; } = true;

        /// <summary>
        /// Becomes true only after a reachable direct address has been announced, and is reset only
        /// by SetAsReverseProxy.
        /// </summary>
        public bool IsDirectIp { get; private set; }

        private ILoginService _loginService;
        private ILoginService LoginService => _loginService ?? (_loginService = Mvx.IoCProvider.Resolve<ILoginService>());

        private IDataService _dataService;
        private IDataService DataService => _dataService ?? (_dataService = Mvx.IoCProvider.Resolve<IDataService>());

        private IWifiService _wifiService;
        private IWifiService WifiService => _wifiService ?? (_wifiService = Mvx.IoCProvider.Resolve<IWifiService>());
        #endregion

        #region Methods

        /// <summary>
        /// Adds the observer at most once. The returned disposer removes it again even if it was
        /// already subscribed.
        /// </summary>
        public IDisposable Subscribe(IObserver<string> observer)
        {
            lock (_observers)
            {
                if (!_observers.Contains(observer))
                {
                    _observers.Add(observer);
                }
                return new UnSubscriber(_observers, observer);
            }
        }

        public bool UnSubscribe(IObserver<string> observer)
        {
            lock (_observers)
            {
                if (_observers.Contains(observer))
                {
                    return _observers.Remove(observer);
                }
            }
            return false;
        }

        public void Start()
        {
            if (!IsEnable)
            {
                _logService.Info("DIRECTIP", "Direct IP is disabled");
                return;
            }

            // Removing before adding keeps a repeated Start from attaching the handler twice,
            // which would run every check twice.
            WifiService.OnWifiQualityChanged -= WifiService_OnWifiQualityChanged;
            WifiService.OnWifiQualityChanged += WifiService_OnWifiQualityChanged;

            // The first check runs off the caller's thread, so Start returns without waiting for
            // cache, ping or API calls.
            Task.Run(async () =>
            {
                await CheckWifiQuality();
            });
        }

        public void Stop()
        {
            WifiService.OnWifiQualityChanged -= WifiService_OnWifiQualityChanged;
            // Always notifies observers with the proxy address, even when the app was already
            // using the proxy.
            SetAsReverseProxy();
        }

        public void SetAsReverseProxy()
        {
            _logService.Info("DIRECTIP", "Set Base URL As Reverse Proxy");
            IsDirectIp = false;
            Notify(LoginService.GetReverseProxyBaseUrl());
        }

        /// <summary>
        /// Null or empty hosts, such as a cache miss or an API failure, and any exception from the
        /// reachability check all count as unreachable.
        /// </summary>
        public async Task<bool> PingIp(string host)
        {
            try
            {
                if (string.IsNullOrEmpty(host))
                {
                    return false;
                }

                return await WifiService.IsReachable(host);
            }
            catch
            {
                return false;
            }
        }

        private async Task<string> GetIpFromApi()
        {
            var networkConfigResult = await DataService.GetNetworkConfiguration();

            // A failed request or a missing ServerIP yields null, which PingIp then rejects.
            if (networkConfigResult.HasError || string.IsNullOrEmpty(networkConfigResult.Data?.ServerIP))
            {
                return null;
            }

            return networkConfigResult.Data.ServerIP;
        }

        private async Task<string> GetIpFromCache()
        {
            // Reads the last address that passed a reachability test, stored under the user
            // account.
            return await CacheHelper.GetObject<string>("LastNetworkIp", null, CacheType.UserAccount, false, null);
        }

        private void Notify(string ip)
        {
            lock (_observers)
            {
                // Observers run synchronously while the lock is held, so a subscribe or
                // unsubscribe from another thread waits until every observer has returned.
                foreach (var observer in _observers)
                {
                    observer?.OnNext(ip);
                }
            }
        }
        private async void WifiService_OnWifiQualityChanged(object sender, EventArgs e)
        {
            // _wifiService is already set here because Start resolved WifiService before hooking
            // this handler.
            _logService.Info("DIRECTIP", $"Wi-Fi Quality Changed to {_wifiService.WifiWithGoodQuality}");

            await CheckWifiQuality();
        }

        private async Task CheckWifiQuality()
        {
            if (WifiService.WifiWithGoodQuality)
            {
                await TrySetDirectIp();
            }
            else if (IsDirectIp)
            {
                // The proxy is announced only when the app is currently direct, so repeated
                // poor-quality events do not notify again.
                SetAsReverseProxy();
            }
        }

        private async Task TrySetDirectIp()
        {
            // Once the app is direct, no new lookup happens until a poor-quality event resets
            // IsDirectIp.
            if (IsDirectIp)
            {
                return;
            }

            string ipToSet = null;

            var cacheIp = await GetIpFromCache();
            var isIpValidate = await PingIp(cacheIp);
            if (!isIpValidate)
            {
                var apiIp = await GetIpFromApi();

                // If the API returns the same address that just failed, it is not pinged again and
                // isIpValidate stays false.
                if (apiIp != cacheIp)
                {
                    isIpValidate = await PingIp(apiIp);

                    if (isIpValidate)
                    {
                        ipToSet = apiIp;

                        await CacheHelper.InsertObject<string>("LastNetworkIp", ipToSet, CacheType.UserAccount, false);
                    }
                }
            }
            else
            {
                ipToSet = cacheIp;
            }

            // When no address was reachable, the state is left unchanged and nothing is announced.
            if (isIpValidate)
            {
                IsDirectIp = true;
                _logService.Info("DIRECTIP", "Set Base URL As " + ipToSet);
                Notify(ipToSet);
            }
        }
        #endregion
    }
}
