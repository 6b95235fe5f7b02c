/*
 * Runs one background receive loop over a UDP socket bound to a fixed port. Each datagram is
 * turned into a UTF-8 string and passed on with the sender address. StartListening creates the
 * client under a lock and starts the loop on the thread pool. StopListening closes and clears the
 * client under the same lock, which makes the pending receive fail and the loop return.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using MvvmCross;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Listens for the farm's discovery messages on AppConsts.UDPPort and hands each one, with the
    /// sender's IP, to IApplicationContextService.UpdateDiscoveryInfo.
    /// </summary>
    public class UDPProvider : IUDPProvider
    {
        /// <summary>
        /// Guards _udpClient so that starts and stops from different threads see one client at a
        /// time.
        /// </summary>
        private readonly object _lock = new object();
        private UdpClient _udpClient;

        public void StartListening()
        {
            UdpClient udpClient;
            lock (_lock)
            {
                // A second start while listening keeps the running listener.
                if (_udpClient != null)
                {
                    return;
                }

                try
                {
                    _udpClient = new UdpClient(AppConsts.UDPPort) { EnableBroadcast = true };
                }
                catch (SocketException e)
                {
                    // Binding failed, for example because the port is taken. The field stays null,
                    // so a later start can try again.
                    AppServices.GetIocDependcy<ILogService>()?.HandleException(e);
                    return;
                }

                // Captured in a local so the loop keeps its own client after StopListening nulls
                // the field. A later start then creates a new client and a new loop.
                udpClient = _udpClient;
            }

            Task.Run(() => Listen(udpClient));
        }

        public void StopListening()
        {
            lock (_lock)
            {
                _udpClient?.Close();
                _udpClient = null;
            }
        }

        private async Task Listen(UdpClient udpClient)
        {
            while (true)
            {
                UdpReceiveResult result;
                try
                {
                    result = await udpClient.ReceiveAsync();
                }
                catch (ObjectDisposedException)
                {
                    // StopListening closed the client.
                    return;
                }
                catch (SocketException)
                {
                    // Any other socket failure also ends the loop. The field still holds the
                    // client, so StartListening returns early until StopListening has run.
                    return;
                }

                try
                {
                    var message = Encoding.UTF8.GetString(result.Buffer);
                    // The service may not be registered yet; messages before then are dropped.
                    if (Mvx.IoCProvider.TryResolve<IApplicationContextService>(out var applicationContextService))
                    {
                        applicationContextService.UpdateDiscoveryInfo(message, result.RemoteEndPoint.Address.ToString());
                    }
                }
                catch (Exception e)
                {
                    AppServices.GetIocDependcy<ILogService>()?.HandleException(e);
                }
            }
        }
    }
}
