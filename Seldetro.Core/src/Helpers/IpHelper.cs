/*
 * Reads and formats IP addresses: it looks up the device's local address only while on WiFi,
 * validates address text and slices an address into byte strings.
 */
using System.Linq;
using System.Net;
using Seldetro.Core.Infra;
using Seldetro.Core.IProviders;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;

namespace Seldetro.Core.Helpers
{
    public static class IpHelper
    {
        public static IPAddress GetLocalIpAddress()
        {
            // Returns null when offline or when no active connection is WiFi; otherwise the
            // resolved network provider supplies the address.
            if (!CrossConnectivity.Current.IsConnected || !CrossConnectivity.Current.ConnectionTypes.Any(x => x == ConnectionType.WiFi))
            {
                return null;
            }

            return AppServices.GetIocDependcy<INetworkProvider>()?.GetLocalIpAddress();
        }

        public static bool IsIpValid(string ip)
        {
            // Only parse success is reported; the parsed address is discarded.
            return IPAddress.TryParse(ip, out var ipAddress);
        }

        public static string GetIpByteAsString(IPAddress ipAddress, int byteIndex)
        {
            var addressBytes = ipAddress.GetAddressBytes();

            // An index past the end (4 bytes for IPv4, 16 for IPv6) gives an empty string instead
            // of throwing.
            if (byteIndex < addressBytes.Length)
            {
                return addressBytes[byteIndex].ToString();
            }

            return string.Empty;
        }

        public static string GetIpBytesAsString(IPAddress ipAddress, int bytesToReturn)
        {
            var addressBytes = ipAddress.GetAddressBytes();
            // Asking for at least as many bytes as the address holds returns its normal text form,
            // with no trailing dot.
            if (bytesToReturn >= addressBytes.Length)
            {
                return ipAddress.ToString();
            }

            var res = string.Empty;
            for (var i = 0; i <= bytesToReturn - 1; i++)
            {
                res += string.Format("{0}.", addressBytes[i]);
            }

            return res;
        }
    }
}
