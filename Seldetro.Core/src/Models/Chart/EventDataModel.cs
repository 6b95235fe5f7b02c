/*
 * A named event with its time, read from JSON, that can be ordered against an EventsName value.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Chart.Enums;
using Newtonsoft.Json;
using System;

namespace Seldetro.Core.Models.Chart
{
    public class EventDataModel : IComparable<EventsName>
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EventsName Name { get; set; }

        [JsonConverter(typeof(Seldetro.Core.Helpers.EpochDateTimeConverter))]
        public DateTime Time { get; set; }

        /// <summary>
        /// Compares Name to other by the enum's underlying values; the result is negative when Name
        /// comes first.
        /// </summary>
        public int CompareTo(EventsName other)
        {
            return Name.CompareTo(other);
        }
    }
}
