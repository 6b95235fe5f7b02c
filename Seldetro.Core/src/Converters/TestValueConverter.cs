/*
 * Pass-through converter for inspecting bindings: both directions return the value unchanged and
 * break into the debugger only when one is attached, so without a debugger it has no effect.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Seldetro.Core.Converters
{
    public class TestValueConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();

            return value;
        }
    }
}
