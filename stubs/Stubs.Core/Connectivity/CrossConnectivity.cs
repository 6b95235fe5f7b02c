// Stands in for Plugin.Connectivity.CrossConnectivity (Xam.Plugin.Connectivity), which is not served here.
using System;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        private static readonly Lazy<IConnectivity> _current = new Lazy<IConnectivity>(() => new NetworkInterfaceConnectivity());

        public static IConnectivity Current => _current.Value;
    }
}
