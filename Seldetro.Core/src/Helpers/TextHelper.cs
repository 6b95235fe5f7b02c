using System;
using System.Text.RegularExpressions;
using Seldetro.Core.Converters;

namespace Seldetro.Core.Helpers
{
    public static class TextHelper
    {
        /// <summary>
        /// Parses the enum name ignoring case; on failure result is the enum's default value.
        /// </summary>
        public static bool GetEnumFromString<T>(string text, out T result) where T : struct
        {
            return Enum.TryParse(text, true, out result);
        }

        /// <summary>
        /// Looks the key up in the app's text source, for code that has no view model TextSource.
        /// </summary>
        public static string GetTranslatedText(string key)
        {
            return TextSourceValueConverter.Instance.GetTranslation(key);
        }

        /// <summary>
        /// Makes an analytics name of free text: trimmed, with each run of whitespace turned into
        /// one underscore; null becomes an empty string.
        /// </summary>
        public static string ClearText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return Regex.Replace(text.Trim(), @"\s+", "_");
        }
    }
}
