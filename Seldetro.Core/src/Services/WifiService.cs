/*
 * Tracks whether the device is on Wi-Fi and whether that Wi-Fi counts as good quality, raising
 * OnWifiQualityChanged only when the quality flag flips. SetData recomputes both flags at
 * construction, on every connectivity type change, and every 3 seconds from a timer started in the
 * constructor. IsReachable is a separate check: it returns false while offline and otherwise
 * probes the host with a 2000 ms timeout.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Seldetro.Core.IProviders;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;

namespace Seldetro.Core.Services
{
    public class WifiService : IWifiService
    {
        private readonly IDeviceInfoProvider _deviceInfoProvider;

        /// <summary>
        /// Holding the timer in a field keeps it referenced, so it keeps firing every 3000 ms after
        /// an initial 3000 ms delay.
        /// </summary>
        private Timer _wifiQualityTimer;

        private bool _wifiWithGoodQuality;

        public bool WifiIsOn { get; private set; }

        public bool WifiWithGoodQuality
        {
            get => _wifiWithGoodQuality;
            private set
            {
                // Assigning the same value raises nothing, so the 3-second polling produces events
                // only on actual changes.
                if (_wifiWithGoodQuality != value)
                {
                    _wifiWithGoodQuality = value;
                    OnWifiQualityChanged?.Invoke(this, new EventArgs());
                }
            }
        }

        public event EventHandler OnWifiQualityChanged;

        public WifiService(IDeviceInfoProvider deviceInfoProvider)
        {
            _deviceInfoProvider = deviceInfoProvider;
            SetData();
            CrossConnectivity.Current.ConnectivityTypeChanged -= CrossConnectivity_ConnectivityTypeChanged;
            CrossConnectivity.Current.ConnectivityTypeChanged += CrossConnectivity_ConnectivityTypeChanged;
            // The timer callback runs on a thread-pool thread, so OnWifiQualityChanged may be
            // raised off the UI thread.
            _wifiQualityTimer = new Timer(WifiQualityTimer_Tick, null, 3000, 3000);
        }

        public async Task<bool> IsReachable(string host)
        {
            if (!CrossConnectivity.Current.IsConnected)
                return false;

            return await CrossConnectivity.Current.IsReachable(host, 2000);
        }

        private void WifiQualityTimer_Tick(object state)
        {
            SetData();
        }

        private void CrossConnectivity_ConnectivityTypeChanged(object sender, ConnectivityTypeChangedEventArgs e)
        {
            SetData();
        }

        private void SetData()
        {
            // Requires both an active connection and a WiFi entry among the current connection
            // types.
            WifiIsOn = CrossConnectivity.Current.IsConnected && CrossConnectivity.Current.ConnectionTypes.Any(ct => ct == ConnectionType.WiFi);
            WifiWithGoodQuality = WifiIsOn && CheckWifiQuality();
        }

        private bool CheckWifiQuality()
        {
            // On Android, quality means some reported bandwidth above 1000000: [800000] fails,
            // [800000, 54000000] passes. Other platforms treat any Wi-Fi as good.
            if (_deviceInfoProvider.GetDeviceOperationSystem() == DeviceOperationSystem.Android)
            {
                return CrossConnectivity.Current.Bandwidths.Any(speed => speed > 1000000);
            }
            else return true;
        }
    }
}
