/*
 * Animal record for finishing cattle, adding herd entry, weight, and background and finishing
 * start dates.
 */
using System;
using Seldetro.Core.Helpers;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Cows
{
    public class FinishingAnimalModel : AnimalModel
    {
        /// <summary>
        /// These dates are read and written through the epoch converter and stay null when absent.
        /// </summary>
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? HerdEntryDateTime { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? WeightDate { get; set; }
        public long WeightValue { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? StartBackgroundDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? StartFinishingDate { get; set; }
    }
}
