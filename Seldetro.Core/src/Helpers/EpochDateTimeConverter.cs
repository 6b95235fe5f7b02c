/*
 * A Json.NET converter that stores DateTime values as whole seconds since the Unix epoch
 * (1970-01-01 UTC), plus static helpers that convert between DateTime and epoch seconds or
 * milliseconds.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Seldetro.Core.Helpers
{

    public class EpochDateTimeConverter : DateTimeConverterBase
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                return;
            }

            // The seconds are written as a JSON string, e.g. 1970-01-01T00:01:40Z becomes "100";
            // the cast drops fractional seconds.
            string date = ToSecondsEpochTime((DateTime)value).ToString();
            serializer.Serialize(writer, date);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
            {
                return null;
            }
            // Reading expects a number of seconds and returns an epoch-based DateTime, or null for
            // a JSON null.
            return DateTimeFromSeconds(serializer.Deserialize<long>(reader));
        }

        public static DateTime DateTimeFromSeconds(long seconds)
        {
            return Epoch.AddSeconds(seconds);
        }

        public static DateTime DateTimeFromUTC(long seconds)
        {
            return Epoch.AddSeconds(seconds).ToUniversalTime();
        }

        public static long ToSecondsEpochTime(DateTime dateTime)
        {
            return (long)(dateTime - Epoch).TotalSeconds;
        }

        public static long ToMillisecondsEpochTime(DateTime dateTime)
        {
            return (long)(dateTime - Epoch).TotalMilliseconds;
        }

        public static DateTime DateTimeFromMilliseconds(long milliseconds)
        {
            return Epoch.AddMilliseconds(milliseconds);
        }

        public static long? ConvertDateTimeToUnixTime(DateTime? date, bool isDatarequiredInMilliSeconds = false, DateTimeKind dateTimeKind = DateTimeKind.Local)
        {
            // Convert.ToInt64 rounds the seconds first, so a millisecond result is a whole number
            // of seconds times 1000, e.g. 1.6 s gives 2000.
            return date.HasValue ? Convert.ToInt64((date.Value - Epoch).TotalSeconds) * (isDatarequiredInMilliSeconds ? 1000 : 1) : (long?)null;
        }

        public static DateTime? GetDateTimeOffset(DateTime? date)
        {
            return date;
        }
    }
}
