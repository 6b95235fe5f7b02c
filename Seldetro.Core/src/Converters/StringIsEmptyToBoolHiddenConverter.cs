/*
 * Returns true for null or empty text and false for any other text, including whitespace such as "
 * ".
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class StringIsEmptyToBoolHiddenConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
