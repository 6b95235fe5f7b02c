/*
 * Returns the device's local address as a System.Net IPAddress.
 */
using System.Net;

namespace Seldetro.Core.IProviders
{
    public interface INetworkProvider
    {
        IPAddress GetLocalIpAddress();
    }
}
