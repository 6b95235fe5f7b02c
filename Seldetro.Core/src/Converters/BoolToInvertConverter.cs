/*
 * Binding converter returning the negation of its bool input; only the forward direction is
 * overridden.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class BoolToInvertConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
