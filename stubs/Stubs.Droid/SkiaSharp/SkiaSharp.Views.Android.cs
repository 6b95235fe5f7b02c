// Plain stand-in of SkiaSharp.Views.Android for running Seldetro off the phone: Droid only imports the namespace.
namespace SkiaSharp.Views.Android
{
    internal static class NamespaceAnchor
    {
    }
}
