// Replacement of MvvmCross (localization text provider contract), written from Seldetro's callers.
namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
        bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name);
    }
}
