// Replacement of MvvmCross JsonLocalization plugin (text provider base), written from Seldetro's callers.
using MvvmCross.Localization;

namespace MvvmCross.Plugin.JsonLocalization
{
    public abstract class MvxTextProvider : IMvxTextProvider
    {
        public abstract string GetText(string namespaceKey, string typeKey, string name);

        public abstract bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name);
    }
}
