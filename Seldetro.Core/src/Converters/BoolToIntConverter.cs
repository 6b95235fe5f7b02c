/*
 * Maps a bool to one of two ints passed as an int[] parameter: index 0 for true, index 1 for
 * false. It returns 0 when the parameter is missing, not an int[], or shorter than two.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class BoolToIntConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            int[] intArray = parameter as int[];
            if (intArray == null || intArray.Length < 2)
                return 0;
            else
            {
                if (value)
                    return intArray[0];
                else
                    return intArray[1];
            }
        }
    }
}
