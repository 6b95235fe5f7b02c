/*
 * Returns localized text from ILocalizationService.TextSource. A non-empty converter parameter
 * replaces the bound value as the key, so a fixed label shows whatever the value is; when both are
 * empty the result is null.
 */
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class TextSourceValueConverter : MvxValueConverter<string, string>
    {
        /// <summary>
        /// Lazily created shared instance; the localization service is resolved again on every
        /// GetTranslation call.
        /// </summary>
        private static readonly Lazy<TextSourceValueConverter> Lazy = new Lazy<TextSourceValueConverter>(() => new TextSourceValueConverter());

        public static TextSourceValueConverter Instance => Lazy.Value;

        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = !string.IsNullOrEmpty(parameter?.ToString()) ? parameter.ToString() : value;
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            return GetTranslation(key);
        }

        public string GetTranslation(string key)
        {
            return AppServices.GetIocDependcy<ILocalizationService>().TextSource[key];
        }
    }
}
