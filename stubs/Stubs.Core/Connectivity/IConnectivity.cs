// Stands in for Plugin.Connectivity.Abstractions.IConnectivity (Xam.Plugin.Connectivity), which is not served here.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }

        IEnumerable<ConnectionType> ConnectionTypes { get; }

        /// <summary>Link speeds of the connected interfaces, in bits per second.</summary>
        IEnumerable<ulong> Bandwidths { get; }

        Task<bool> IsReachable(string host, int msTimeout = 5000);

        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        event EventHandler<ConnectivityTypeChangedEventArgs> ConnectivityTypeChanged;
    }
}
