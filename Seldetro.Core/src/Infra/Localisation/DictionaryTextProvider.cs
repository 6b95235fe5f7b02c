/*
 * In-memory text provider for MvvmCross localisation, filled from dictionaries and looked up by
 * name alone. Namespace and type keys are ignored. On a missing name, TryGetText logs a warning
 * and returns the name itself. GetText returns the bare name outside dev mode; in dev mode it
 * throws internally, logs the error and returns "#" plus the name.
 */
using System.Collections.Generic;
using MvvmCross.Plugin.JsonLocalization;
using MvvmCross;
using Seldetro.Core.Interfaces;

namespace Seldetro.Core.Infra.Localisation
{
    public class DictionaryTextProvider : MvxTextProvider
    {
        public readonly Dictionary<string, string> Entries = new Dictionary<string, string>();

        private readonly string _languageName = "en-us";

        private readonly string _textNamespace = "Seldetro";

        /// <summary>
        /// Evaluated once, when the instance is constructed.
        /// </summary>
        private readonly bool _maskErrors = !AppConsts.IsDevMode();

        public void LoadFromDictionary(Dictionary<string, string> dictionary)
        {
            if (dictionary == null)
                return;

            foreach (var entry in dictionary)
            {
                // A later load overwrites an existing key. The two-character sequence backslash n
                // becomes a real newline.
                Entries[entry.Key] = entry.Value.Replace("\\n", "\n");
            }
        }

        public string GetText(string name)
        {
            return GetText(_textNamespace, _languageName, name);
        }
        public bool TryGetText(string key, out string textValue)
        {
            return TryGetText(out textValue, _textNamespace, _languageName, key);
        }

        /// <summary>
        /// The namespace and type keys are ignored; e.g. a missing "Title" logs a warning, sets
        /// textValue to "Title" and returns false.
        /// </summary>
        public override bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name)
        {
            if (Entries.TryGetValue(name, out textValue))
                return true;

            Mvx.IoCProvider.Resolve<ILogService>().Warn("ALERT", "Text value missing for " + name);
            textValue = name;
            return false;
        }

        public override string GetText(string namespaceKey, string typeKey, string name)
        {
            try
            {
                if (string.IsNullOrEmpty(name))
                    return string.Empty;

                string textValue;
                if (Entries.TryGetValue(name, out textValue))
                    return textValue;

                if (_maskErrors)
                    return name;

                // This is reached only in dev mode. The catch below logs it, and the method
                // returns "#Title" for a missing "Title".
                throw new KeyNotFoundException("Could not find text lookup for " + name);
            }
            catch (KeyNotFoundException ex)
            {
                Mvx.IoCProvider.Resolve<ILogService>().Warn("ALERT", ex.ToString());
            }
            catch (System.Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
            }
            return "#" + name;
        }
    }
}
