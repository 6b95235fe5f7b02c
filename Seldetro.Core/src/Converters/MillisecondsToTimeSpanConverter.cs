/*
 * Json.NET converter that reads a millisecond number into a TimeSpan, so 1500 gives 1.5 seconds; a
 * null token value gives null, and CanConvert accepts any type.
 */
using Newtonsoft.Json;
using System;

namespace Seldetro.Core.Converters
{
	public class MillisecondsToTimeSpanConverter : JsonConverter
	{
		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			return reader.Value == null ? null : (object)TimeSpan.FromMilliseconds(Convert.ToInt64(reader.Value));
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
		}

		public override bool CanConvert(Type objectType)
		{
			return true;
		}
	}
}
