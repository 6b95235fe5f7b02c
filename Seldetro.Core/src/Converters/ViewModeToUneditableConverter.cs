/*
 * Two-way converter: ViewMode.New maps to true and every other mode to false. Back, true gives New
 * and false gives Edit, so modes other than New and Edit cannot round-trip.
 */
using Seldetro.Core.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Seldetro.Core.Converters
{
    public class ViewModeToUneditableConverter : MvxValueConverter<ViewMode, bool>
    {
        protected override bool Convert(ViewMode value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == ViewMode.New;
        }

        protected override ViewMode ConvertBack(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? ViewMode.New : ViewMode.Edit;
        }
    }
}
