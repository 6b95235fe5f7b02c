/*
 * Returns true only for counts above zero, so null, zero and negative values all give false.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class CountToBooleanValueConverter : MvxValueConverter<int?, bool>
    {
        protected override bool Convert(int? value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.HasValue && value > 0;
        }
    }
}
