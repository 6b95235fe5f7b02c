/*
 * Two-way binding between a nullable int and text: null shows as an empty string.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class IntNullToStringConverter : MvxValueConverter<int?, string>
    {
        protected override string Convert(int? value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value.HasValue)
            {
                return value.ToString();
            }

            return "";
        }

        protected override int? ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            int? result = null;
            // Any text TryParse rejects gives null, for example "", "12a" or "3000000000", which
            // is beyond int range.
            if (int.TryParse(value, out int sResult))
            {
                result = sResult;
            }

            return result;
        }
    }
}
