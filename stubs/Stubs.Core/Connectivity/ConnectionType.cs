// Stands in for Plugin.Connectivity.Abstractions.ConnectionType (Xam.Plugin.Connectivity), which is not served here.
namespace Plugin.Connectivity.Abstractions
{
    public enum ConnectionType
    {
        Cellular,
        WiFi,
        Other
    }
}
