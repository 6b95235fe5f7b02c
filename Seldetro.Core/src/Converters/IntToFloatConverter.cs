/*
 * Two-way int/float converter; ConvertBack truncates toward zero, so 2.9 becomes 2 and -2.9
 * becomes -2.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class IntToFloatConverter : MvxValueConverter<int, float>
    {
        protected override float Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            return (float)value;
        }

        protected override int ConvertBack(float value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value;
        }
    }
}
