/*
 * Binding converter that chooses TrueKey or FalseKey by the bool value and returns that key's text
 * from ILocalizationService.TextSource.
 */
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class BoolToTextValueConverter : MvxValueConverter<bool, string>
    {
        public string TrueKey { get; set; }
        public string FalseKey { get; set; }

        /// <summary>
        /// Resolved when the converter is constructed, so the IoC container must be ready before
        /// any instance, including the one in StaticConverters, is created.
        /// </summary>
        private readonly ILocalizationService _localizationService = AppServices.GetIocDependcy<ILocalizationService>();
        protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return _localizationService.TextSource[value ? TrueKey : FalseKey];
        }
    }
}
