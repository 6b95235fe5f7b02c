/*
 * Watches device connectivity and, once the connection returns, runs a retry task supplied by a
 * single registered error consumer. RegisterForError shows or hides the network error notice
 * (unless direct-IP mode is on), subscribes to connectivity changes, and stores the consumer only
 * if none is held. Each connectivity change refreshes the notice, then runs the consumer's
 * NetWorkErrorTask on a thread-pool task when connected. Any exception from that task is logged
 * through ILogService.
 */
using System;
using System.Threading.Tasks;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using MvvmCross;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Seldetro.Core.IProviders;

namespace Seldetro.Core.Services
{
    public class NetworkService : INetworkService
    {
        private IErrorConsumer _errorConsumer;
        private readonly INotifyUserProvider _notifyUserProvider;

        /// <summary>
        /// The ticker is resolved on every read, so a change of direct-IP mode in IIpTicker takes
        /// effect on the next check.
        /// </summary>
        private bool _directIpEnabled => Mvx.IoCProvider.Resolve<IIpTicker>().IsDirectIp;

        public NetworkService(INotifyUserProvider notifyUserProvider)
        {
            _notifyUserProvider = notifyUserProvider;
        }

        public bool IsConnected => CrossConnectivity.Current.IsConnected;

        public void RegisterForError(IErrorConsumer errorConsumer)
        {
            if (!_directIpEnabled)
                _notifyUserProvider?.ShowHideNetWorkError(IsConnected);

            // Unsubscribing before subscribing means repeated registrations never attach the
            // handler twice.
            CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;

            // Only the first consumer is kept; a later registration does not replace it until the
            // first one unregisters.
            if (_errorConsumer == null)
            {
                _errorConsumer = errorConsumer;
            }
        }

        public void UnregisterForError(IErrorConsumer consumer)
        {
            // Unregistering needs a live connection and the same consumer. While offline, the
            // handler and consumer stay attached so the retry can still run when connectivity
            // returns.
            if (IsConnected && _errorConsumer != null && consumer == _errorConsumer)
            {
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                _errorConsumer = null;
            }
        }

        /// <summary>
        /// This is async void because it is an event handler. Exceptions from the retry task are
        /// caught inside UpdateConnectionChanged.
        /// </summary>
        private async void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (!_directIpEnabled)
                _notifyUserProvider?.ShowHideNetWorkError(IsConnected);

            await UpdateConnectionChanged();
        }

        private async Task UpdateConnectionChanged()
        {
            await Task.Run(async () =>
            {
                if ((IsConnected == true) && _errorConsumer != null && _errorConsumer.NetWorkErrorTask != null)
                {
                    try
                    {
                        await _errorConsumer.NetWorkErrorTask?.Invoke();
                    }
                    catch (Exception ex)
                    {
                        Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
                    }
                }

            });
        }

    }
}
