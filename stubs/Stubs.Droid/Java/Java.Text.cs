// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// java.text.SimpleDateFormat, with the Java pattern letters turned into .NET ones.
using System;
using System.Globalization;
using Java.Util;

namespace Java.Text
{
    public class SimpleDateFormat : Java.Lang.Object
    {
        private readonly string _pattern;

        public SimpleDateFormat(string pattern)
        {
            _pattern = pattern.Replace("EEEE", "dddd").Replace("EEE", "ddd").Replace("a", "tt");
        }

        public Util.TimeZone TimeZone { get; set; } = Util.TimeZone.Default;

        public string Format(Date date)
        {
            var local = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(date.Time), TimeZone.Info);
            return local.ToString(_pattern, CultureInfo.CurrentCulture);
        }

        public Date Parse(string source)
        {
            var parsed = DateTime.ParseExact(source, _pattern, CultureInfo.CurrentCulture);
            var offset = TimeZone.Info.GetUtcOffset(parsed);
            return new Date(new DateTimeOffset(parsed, offset).ToUnixTimeMilliseconds());
        }
    }
}
