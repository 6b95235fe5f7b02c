// Replacement of MvvmCross's Android platform written from Seldetro's callers: namespaces that Droid imports but takes nothing from.
namespace MvvmCross.Core
{
    internal static class NamespaceAnchor
    {
    }
}

namespace MvvmCross.UI
{
    internal static class NamespaceAnchor
    {
    }
}

namespace MvvmCross.Binding.Attributes
{
    internal static class NamespaceAnchor
    {
    }
}

namespace MvvmCross.Binding.Extensions
{
    internal static class NamespaceAnchor
    {
    }
}
