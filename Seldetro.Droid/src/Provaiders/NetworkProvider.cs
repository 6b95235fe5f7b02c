using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.Provaiders
{
    public class NetworkProvider : INetworkProvider
    {
        /// <summary>
        /// The first IPv4 address of a working interface other than loopback; null when the
        /// device has none.
        /// </summary>
        public IPAddress GetLocalIpAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(networkInterface => networkInterface.OperationalStatus == OperationalStatus.Up
                                           && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(networkInterface => networkInterface.GetIPProperties().UnicastAddresses)
                .Select(unicastAddress => unicastAddress.Address)
                .FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address));
        }
    }
}
