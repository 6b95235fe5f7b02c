using System.Collections.Generic;

namespace Seldetro.Core.Models.LedLightning
{
    /// <summary>
    /// Turns the LEDs on for the given animals of a report.
    /// </summary>
    public class TurnOnLedModel
    {
        public List<string> AnimalIdsList { get; set; }

        public int ReportId { get; set; }
    }
}
