// Plain stand-in of FFImageLoading for running Seldetro off the phone: Droid only imports its namespaces.
namespace FFImageLoading.Views
{
    internal static class NamespaceAnchor
    {
    }
}

namespace FFImageLoading.Cross
{
    internal static class NamespaceAnchor
    {
    }
}
