/*
 * Converts between .NET DateTime, Java Calendar and Date, and epoch times, and formats DateTime
 * values with a culture chosen from the user's language code, falling back to the device locale.
 * The culture is built lazily on first use and rebuilt when the localization service reports a
 * language change. The constructor registers that handler and so resolves ILocalizationService
 * from the MvvmCross container, which must already hold it.
 */
using System;
using System.Globalization;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Java.Text;
using Java.Util;
using MvvmCross;
using Calendar = Java.Util.Calendar;
using DateTime = System.DateTime;
using TimeZone = Java.Util.TimeZone;

namespace Seldetro.Droid.Provaiders
{
    public class DateTimeProvider : IDateTimeProvider
    {
        private ILocalizationService _localizationService;
        /// <summary>
        /// Null until Culture is first read. The language-change handler then replaces it directly.
        /// </summary>
        private CultureInfo _culture;

        public ILocalizationService LocalizationService => _localizationService ??= Mvx.IoCProvider.Resolve<ILocalizationService>();
        public CultureInfo Culture => _culture ??= GetCultureInfo();

        public string GetSimpleDateDateFormatted(Calendar cal)
        {
            // Copying the calendar's time zone makes the text show the calendar's wall-clock time
            // rather than the device zone's.
            var sdf = new SimpleDateFormat("EEE, d MMM yyyy, HH:mm");
            sdf.TimeZone = cal.TimeZone;
            var fullDate = sdf.Format(cal.Time);
            return fullDate;
        }
        public Calendar GetCalendar(DateTime date)
        {
            // The epoch milliseconds from the shared converter fix the instant, and the default
            // zone only affects how the fields read.
            var cal = Calendar.GetInstance(TimeZone.Default);
            // Configure the Calendar to your time zone.
            cal.TimeInMillis = Core.Helpers.EpochDateTimeConverter.ToMillisecondsEpochTime(date);
            return cal;
        }
        public Calendar GetCalendarFromSeconds(long seconds)
        {
            // Example: 90 seconds becomes 90,000 milliseconds after the epoch.
            var cal = Calendar.GetInstance(TimeZone.Default);

            // Configure the Calendar to your time zone.
            cal.TimeInMillis = seconds * 1000;
            return cal;
        }

        public Date GetCalenderFromUTC(long seconds)
        {
            long milliSeconds = seconds * 1000;

            var fm2 = new SimpleDateFormat("yyyy/MM/dd HH:mm:ss");
            fm2.TimeZone = TimeZone.GetTimeZone("UTC");

            var utc = new Date(milliSeconds);
            return fm2.Parse(fm2.Format(utc));
        }

        public DateTime GetDateTime(long millis)
        {
            return Core.Helpers.EpochDateTimeConverter.DateTimeFromMilliseconds(millis);
        }

        public string GetDateTimeFormatted(DateTime dateTime, string format)
        {
            // The format is a .NET pattern rendered with the cached culture, so month and day
            // names follow the user's language.
            return dateTime.ToString(format, Culture);
        }

        public string GetTimeFormatted(DateTime dateTime)
        {
            return dateTime.ToString(Culture.DateTimeFormat.ShortTimePattern, Culture);
        }

        public string GetDateFormatted(DateTime dateTime)
        {
            return dateTime.ToString(Culture.DateTimeFormat.ShortDatePattern, Culture);
        }

        public DateTimeProvider()
        {
            // Rebuilds the cached culture on each language change. The handler is attached once
            // per instance.
            LocalizationService.OnLanguageCodeChanged += (s, e) =>
            {
                _culture = GetCultureInfo();
            };
        }

        private CultureInfo GetCultureInfo()
        {
            try
            {
                CultureInfo culture = null;

                if(LocalizationService.UserLanguageCode != null)
                {
                    // A user code of th-th in any letter case yields the en-us culture. Any other
                    // code goes to CultureInfo unchanged, which throws for unknown names and ends
                    // in the catch.
                    if (LocalizationService.UserLanguageCode.ToLower() == "th-th")
                    {
                        culture = new CultureInfo("en-us");
                    }
                    else
                    {
                        culture = new CultureInfo(LocalizationService.UserLanguageCode);
                    }
                }

                // Culture stays null only when no user code is set. The device locale then
                // supplies it, with en_US becoming en-us before mapping.
                if(culture == null)
                {
                    var androidLanguage = Java.Util.Locale.Default.ToString().Replace("_", "-");
                    culture = new CultureInfo(AndroidToDotnetLanguage(androidLanguage.ToLower()));
                }

                return culture;
                
            }
            catch (Exception exception)
            {
                // Any failure is logged and the current UI culture is returned, so Culture does
                // not end up null.
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(exception);
                return CultureInfo.CurrentUICulture;
            }
        }

        string AndroidToDotnetLanguage(string androidLanguage)
        {
            // Input arrives lowercased and hyphenated. Codes without a case are returned
            // unchanged, so fr-fr stays fr-fr.
            var netLanguage = androidLanguage;
            //certain languages need to be converted to CultureInfo equivalent
            switch (androidLanguage)
            {
                case "ms-bn":   // "Malaysian (Brunei)" not supported .NET culture
                case "ms-my":   // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-sg":   // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;
                case "in-id":  // "Indonesian (Indonesia)" has different code in  .NET
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-ch":  // "Schwiizertüütsch (Swiss German)" not supported .NET culture
                    netLanguage = "de-CH"; // closest supported
                    break;
                case "iw-il":
                    netLanguage = "he-IL";
                    break;
            }
            return netLanguage;
        }

        public DateTime GetDateTimeFromCalender(Calendar CalendarTime)
        {
            // Java Calendar months start at zero, hence the +1: month field 2 becomes month 3.
            // Minutes and seconds are set to zero, so 14:37 on the calendar gives 14:00:00.
            return new DateTime(CalendarTime.Get(CalendarField.Year),
                                      CalendarTime.Get(CalendarField.Month) + 1,
                                      CalendarTime.Get(CalendarField.DayOfMonth),
                                      CalendarTime.Get(CalendarField.HourOfDay),
                                      0,
                                      0);
        }
    }
}
