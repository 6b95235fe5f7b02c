/*
 * Json.NET converter between DateTime and Unix seconds that shifts by the device's local UTC
 * offset in both directions. Writing adds the offset, so the number encodes the local wall-clock
 * time as if it were UTC, and reading subtracts it again. At UTC+2, local 10:00 is written as the
 * seconds for 10:00 UTC, and reading those seconds returns local 10:00.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Seldetro.Core.Converters
{
    public class UTCDateTimeConverter : DateTimeConverterBase
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null) return;
            var date = (DateTime)value;
            var offset = TimeZoneInfo.Local.GetUtcOffset(date);
            var epochTime = ToSecondsEpochTime(date + offset);
            serializer.Serialize(writer, epochTime);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
                return null;

            var utcTime = DateTimeFromSeconds(serializer.Deserialize<long>(reader));
            var offset = TimeZoneInfo.Local.GetUtcOffset(utcTime);
            return (utcTime - offset).ToLocalTime();
        }

        public static long ToSecondsEpochTime(DateTime dateTime)
        {
            return new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeSeconds();
        }

        public static DateTime DateTimeFromSeconds(long seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
        }
    }
}
