// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// AndroidX and Material namespaces that Droid imports but takes nothing from.
namespace AndroidX.ConstraintLayout.Widget
{
    internal static class NamespaceAnchor
    {
    }
}

namespace Google.Android.Material.Snackbar
{
    internal static class NamespaceAnchor
    {
    }
}
