/*
 * Json.NET converter between DateTime and Unix-epoch seconds shifted by the logged-in account's
 * time-zone offset. Writing converts the date to UTC epoch seconds, subtracts the offset and emits
 * the number as a string; reading adds the offset back and returns device-local time. The login
 * service is resolved on first use, and LoginData.TimeZone must be set whenever a value is
 * converted.
 */
using System;
using MvvmCross;
using Seldetro.Core.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Seldetro.Core.Converters
{
    public class ServerLocalDateTimeConverter : DateTimeConverterBase
    {
        private ILoginService _loginService;

        public ILoginService LoginService => _loginService ?? (_loginService = Mvx.IoCProvider.Resolve<ILoginService>());

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null) return;

            // The cast accepts only DateTime values; other types throw InvalidCastException.
            var epochTime = ToSecondsEpochTime((DateTime)value);
            if (LoginService.LoginData.TimeZone.UtcOffset.HasValue)
            {
                var utcTimeOffsetInSeconds = ConvertMinutesToSeconds(LoginService.LoginData.TimeZone.UtcOffset.Value);
                // With a UtcOffset of 120 minutes, a date at epoch 10000 s is written as 10000 -
                // 7200 = 2800.
                epochTime -= utcTimeOffsetInSeconds;
            }

            serializer.Serialize(writer, epochTime.ToString());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
                return null;

            var seconds = serializer.Deserialize<long>(reader);
            if (LoginService.LoginData.TimeZone.UtcOffset.HasValue)
            {
                var utcTimeOffsetInSeconds = ConvertMinutesToSeconds(LoginService.LoginData.TimeZone.UtcOffset.Value);
                seconds += utcTimeOffsetInSeconds;
            }

            return DateTimeFromSeconds(seconds);
        }

        public static DateTime DateTimeFromSeconds(long seconds)
        {
            // ToLocalTime uses the device's zone, not the account offset.
            return Epoch.AddSeconds(seconds).ToLocalTime();
        }

        public static long ToSecondsEpochTime(DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static long ConvertMinutesToSeconds(long minutes)
        {
            // Converts minutes to seconds, for example 90 minutes gives 5400.
            return (long)TimeSpan.FromMinutes(minutes).TotalSeconds;
        }
    }
}
