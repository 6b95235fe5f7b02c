using System;
using Seldetro.Core.Helpers;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// A past or current shift of the sorting gate.
    /// </summary>
    public class ShiftHistoryModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsCurrent { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? StartDateTime { get; set; }
    }
}
