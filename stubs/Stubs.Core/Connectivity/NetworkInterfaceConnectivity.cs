// Stands in for the platform implementation of Plugin.Connectivity (Xam.Plugin.Connectivity): reports this machine's
// network interfaces. An up Ethernet or wireless interface is reported as WiFi, the app's local network; loopback
// counts (as WiFi) only when no other interface is up, so a machine cut off from any network still reaches 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public class NetworkInterfaceConnectivity : IConnectivity
    {
        private const int ReachabilityPort = 80;

        private bool _lastIsConnected;

        public NetworkInterfaceConnectivity()
        {
            _lastIsConnected = IsConnected;
            NetworkChange.NetworkAvailabilityChanged += (s, e) => OnNetworkChanged();
            NetworkChange.NetworkAddressChanged += (s, e) => OnNetworkChanged();
        }

        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        public event EventHandler<ConnectivityTypeChangedEventArgs> ConnectivityTypeChanged;

        public bool IsConnected => GetConnectedInterfaces().Any();

        public IEnumerable<ConnectionType> ConnectionTypes =>
            GetConnectedInterfaces().Select(ToConnectionType).Distinct().ToList();

        public IEnumerable<ulong> Bandwidths =>
            GetConnectedInterfaces().Select(GetSpeed).Where(speed => speed > 0).Select(speed => (ulong)speed).ToList();

        public async Task<bool> IsReachable(string host, int msTimeout = 5000)
        {
            // An empty or null host gives false here, unlike the plugin's IsReachable, which
            // throws ArgumentNullException; the plugin also returns false at once while
            // IsConnected is false, a check this stub does not make.
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }

            using (var client = new TcpClient())
            {
                try
                {
                    var connect = client.ConnectAsync(host, ReachabilityPort);
                    var finished = await Task.WhenAny(connect, Task.Delay(msTimeout)).ConfigureAwait(false);
                    if (finished != connect)
                    {
                        _ = connect.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                        return false;
                    }

                    await connect.ConfigureAwait(false);
                    return client.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        private static List<NetworkInterface> GetConnectedInterfaces()
        {
            var all = NetworkInterface.GetAllNetworkInterfaces();
            var up = all.Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                                    && n.OperationalStatus == OperationalStatus.Up).ToList();
            if (up.Count > 0)
            {
                return up;
            }

            // Linux reports the loopback interface as Unknown rather than Up.
            return all.Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback
                                  && (n.OperationalStatus == OperationalStatus.Up || n.OperationalStatus == OperationalStatus.Unknown)).ToList();
        }

        private static ConnectionType ToConnectionType(NetworkInterface networkInterface)
        {
            switch (networkInterface.NetworkInterfaceType)
            {
                // Wired interfaces give WiFi here, whereas the plugin's own ConnectionType has a
                // Desktop member, which its Windows implementation reports for Ethernet.
                case NetworkInterfaceType.Ethernet:
                case NetworkInterfaceType.Ethernet3Megabit:
                case NetworkInterfaceType.FastEthernetT:
                case NetworkInterfaceType.FastEthernetFx:
                case NetworkInterfaceType.GigabitEthernet:
                case NetworkInterfaceType.Wireless80211:
                case NetworkInterfaceType.Loopback:
                    return ConnectionType.WiFi;
                case NetworkInterfaceType.Ppp:
                case NetworkInterfaceType.Wwanpp:
                case NetworkInterfaceType.Wwanpp2:
                    return ConnectionType.Cellular;
                default:
                    return ConnectionType.Other;
            }
        }

        private static long GetSpeed(NetworkInterface networkInterface)
        {
            try
            {
                return networkInterface.Speed;
            }
            catch (PlatformNotSupportedException)
            {
                return -1;
            }
        }

        private void OnNetworkChanged()
        {
            var isConnected = IsConnected;
            if (isConnected != _lastIsConnected)
            {
                _lastIsConnected = isConnected;
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = isConnected });
            }

            ConnectivityTypeChanged?.Invoke(this, new ConnectivityTypeChangedEventArgs
            {
                IsConnected = isConnected,
                ConnectionTypes = ConnectionTypes
            });
        }
    }
}
