/*
 * Json.NET converter between a whole number of seconds and a TimeSpan; a null token reads as null.
 */
using Newtonsoft.Json;
using System;

namespace Seldetro.Core.Converters
{
    public class SecondsToTimeSpanConverter : JsonConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return (reader.Value == null) ? null : (object)TimeSpan.FromSeconds(Convert.ToInt64(reader.Value));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Null or anything that is not a TimeSpan is written as JSON null.
            if (value == null || !(value is TimeSpan))
            {
                serializer.Serialize(writer, null);
            }
            else
            {
                // Convert.ToInt64 rounds to the nearest integer with ties to even, so 2.5 s is
                // written as 2 and 3.5 s as 4.
                long intValue = Convert.ToInt64(((TimeSpan)value).TotalSeconds);
                serializer.Serialize(writer, intValue);
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }
}
