/*
 * Opposite of StringIsEmptyToBoolHiddenConverter: true for any non-empty string, whitespace
 * included, and false for null or empty.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class StringIsEmptyToBoolHiddenInvertConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}
