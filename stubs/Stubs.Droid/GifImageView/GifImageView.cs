// Plain stand-in of the GifImageView.XamarinAndroid package for running Seldetro off the phone:
// Droid only imports its namespaces (the view itself is Felipecsl.GifImageViewLib.GifImageView).
namespace GifImageView
{
    internal static class NamespaceAnchor
    {
    }
}

namespace GifImageView.XamarinAndroid
{
    internal static class NamespaceAnchor
    {
    }
}
