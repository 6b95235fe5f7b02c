/*
 * Holds a UTC offset plus daylight saving offset, begin and end, each a nullable long.
 */
namespace Seldetro.Core.Models.System.Login
{

    public class TimeZone
    {
        public long? UtcOffset { get; set; }
        public long? DstOffset { get; set; }
        public long? DstBegin { get; set; }
        public long? DstEnd { get; set; }
    }
}
