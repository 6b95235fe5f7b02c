// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// java.util dates and zones, answered by System.DateTimeOffset and TimeZoneInfo; UUID.
using System;
using System.Globalization;

namespace Java.Util
{
    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        DayOfMonth = 5,
        HourOfDay = 11,
        Minute = 12,
        Second = 13
    }

    public class Date : Java.Lang.Object
    {
        public Date(long milliseconds)
        {
            Time = milliseconds;
        }

        public long Time { get; set; }
    }

    public class TimeZone : Java.Lang.Object
    {
        internal TimeZone(TimeZoneInfo info)
        {
            Info = info;
        }

        internal TimeZoneInfo Info { get; }

        public static TimeZone Default => new TimeZone(TimeZoneInfo.Local);

        public static TimeZone GetTimeZone(string id)
        {
            if (id == "UTC" || id == "GMT")
            {
                return new TimeZone(TimeZoneInfo.Utc);
            }

            try
            {
                return new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(id));
            }
            catch (TimeZoneNotFoundException)
            {
                // java.util.TimeZone answers GMT for an unknown id.
                return new TimeZone(TimeZoneInfo.Utc);
            }
        }
    }

    public class Locale : Java.Lang.Object
    {
        private readonly CultureInfo _culture;

        private Locale(CultureInfo culture)
        {
            _culture = culture;
        }

        public static Locale Default => new Locale(CultureInfo.CurrentCulture);

        public override string ToString() => string.IsNullOrEmpty(_culture.Name) ? "en_US" : _culture.Name.Replace('-', '_');
    }

    public abstract class Calendar : Java.Lang.Object
    {
        public static Calendar GetInstance(TimeZone zone) => new GregorianCalendar(zone);

        public long TimeInMillis { get; set; } = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public TimeZone TimeZone { get; set; }

        public Date Time
        {
            get => new Date(TimeInMillis);
            set => TimeInMillis = value.Time;
        }

        public int Get(CalendarField field)
        {
            var local = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(TimeInMillis), TimeZone.Info);
            switch (field)
            {
                case CalendarField.Year: return local.Year;
                case CalendarField.Month: return local.Month - 1;
                case CalendarField.DayOfMonth: return local.Day;
                case CalendarField.HourOfDay: return local.Hour;
                case CalendarField.Minute: return local.Minute;
                case CalendarField.Second: return local.Second;
                // Only these six fields are answered and any other throws, unlike
                // java.util.Calendar, which answers fields such as DAY_OF_WEEK too.
                default: throw new ArgumentOutOfRangeException(nameof(field));
            }
        }
    }

    public class GregorianCalendar : Calendar
    {
        public GregorianCalendar(TimeZone zone)
        {
            TimeZone = zone ?? TimeZone.Default;
        }
    }

    /// <summary>A service id, as a Bluetooth socket names the service it connects to.</summary>
    public sealed class UUID : Java.Lang.Object
    {
        /// <summary>
        /// No value is stored, since FromString only checks its argument: a UUID here compares by
        /// reference and does not print as its string, unlike Java's UUID.
        /// </summary>
        private UUID()
        {
        }

        /// <summary>Throws, as Java does, on a name that is not a UUID.</summary>
        public static UUID FromString(string name) => Guid.TryParse(name, out _) ? new UUID() : throw new ArgumentException("Invalid UUID: " + name);
    }
}
