// Stands in for the event arguments of Plugin.Connectivity.Abstractions (Xam.Plugin.Connectivity), which is not served here.
using System;
using System.Collections.Generic;

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public class ConnectivityTypeChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }

        public IEnumerable<ConnectionType> ConnectionTypes { get; set; }
    }
}
