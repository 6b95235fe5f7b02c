/*
 * Describes one event type the client may offer. It holds the type and category, read through a
 * custom enum converter, an optional date window read through an epoch-date converter, and enabled
 * and visible flags.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events
{
    public class AvailableEventsModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EventType Type { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EventsCategories Category { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? MinDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? MaxDate { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsVisible { get; set; }

    }
}
