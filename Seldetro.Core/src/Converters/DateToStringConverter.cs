/*
 * Formats the date part of a nullable DateTime and returns null when there is no value. A
 * non-empty converter parameter is used as the format string, for example "yyyy-MM-dd"; otherwise
 * IDateTimeProvider formats the date with the short-date pattern "d".
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using MvvmCross;
using Seldetro.Core.IProviders;

namespace Seldetro.Core.Converters
{
    public class DateToStringConverter : MvxValueConverter<DateTime?, string>
    {
        protected override string Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
        {
            string returnResult = null;
            if (value.HasValue)
            {
                if (parameter != null && !string.IsNullOrEmpty(parameter.ToString()))
                {
                    // .Date drops the time of day, and ToString(format) uses the current thread
                    // culture rather than the culture argument.
                    returnResult = value.Value.Date.ToString(parameter.ToString());
                }
                else
                {
                    var datetimeProvider = Mvx.IoCProvider.Resolve<IDateTimeProvider>();
                    returnResult = datetimeProvider.GetDateTimeFormatted(value.Value.Date, "d");
                }
            }

            return returnResult;
        }
    }
}
