using System;

namespace Seldetro.Core.Helpers
{
    public class DateTimeHelper
    {
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);



        /// <summary>
        /// converts datetime to exact epoch time, accurate to seconds
        /// </summary>
        public static long ToSecondsEpochTime(DateTime dateTime)
        {
            // ToUniversalTime treats Unspecified as local time; fractions of a second are dropped.
            return ((DateTimeOffset)dateTime.ToUniversalTime()).ToUnixTimeSeconds();
        }

        /// <summary>
        /// Converts Epoch in seconds to UTC datetime, accurate to seconds
        /// </summary>
        public static DateTime DateTimeUtcFromSeconds(long seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
        }

        public static long ConvertMinutesToSeconds(long minutes)
        {
            return (long)(TimeSpan.FromMinutes(minutes).TotalSeconds);
        }

        public static DateTime DateTimeFromSeconds(long seconds)
        {
            return Epoch.AddSeconds(seconds);
        }

        public static long DateTimeToSeconds(DateTime dateTime)
        {
            // Subtraction ignores Kind, so a local time is read as UTC; the cast truncates toward
            // zero, so 1.9 seconds before the epoch gives -1.
            return (long)(dateTime - Epoch).TotalSeconds;
        }
    }
}
