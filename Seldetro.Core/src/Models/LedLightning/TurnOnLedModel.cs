using System.Collections.Generic;
using Seldetro.Core.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Seldetro.Core.Models.LedLightning
{
    /// <summary>
    /// Turns the LEDs on for the given animals of a report, blinking at BlinkRate for Duration
    /// minutes.
    /// </summary>
    public class TurnOnLedModel
    {
        public List<string> AnimalIdsList { get; set; }

        public int ReportId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public BlinkType BlinkRate { get; set; }

        public int Duration { get; set; }
    }
}
