/*
 * Two-way double/float binding converter; float keeps only about seven significant digits, so a
 * round trip can change the value.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class DoubleToFloatConverter : MvxValueConverter<double, float>
    {
        protected override float Convert(double value, Type targetType, object parameter, CultureInfo culture)
        {
            return (float)value;
        }

        protected override double ConvertBack(float value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
