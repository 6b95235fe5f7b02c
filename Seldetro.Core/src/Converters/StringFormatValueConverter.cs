/*
 * Appends the parameter to the bound string, so "5" with " kg" gives "5 kg"; a null part
 * contributes nothing.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class StringFormatValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return $"{value}{parameter}";
        }
    }
}
