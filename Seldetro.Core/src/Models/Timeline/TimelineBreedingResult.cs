/*
 * Holds one breeding-cycle entry of an animal's timeline, filled by Newtonsoft.Json. Enum
 * properties are read through StringEnumNotExistConverter and every date through
 * EpochDateTimeConverter. Nullable dates and counts stay null when the JSON gives no value.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Timeline
{
    public class TimelineBreedingResult : ITimelineResult
    {
        public bool IsUnknownStatus { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public BadgeType AnimalBadge { get; set; }
        public int? Dim { get; set; }
        /// <summary>
        /// Unlike BreedingNumber and Dim, this is not nullable, so a missing value deserializes as
        /// 0.
        /// </summary>
        public int LactationNumber { get; set; }
        public int? BreedingNumber { get; set; }
        public string PregnancyCheckResult { get; set; }
        public bool IsExpectedDryOffPassed { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public LactationStatuses LactationStatus { get; set; }
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? StartDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? BreedingDate { get; set; }
        
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? DryOffDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? ExpectedCalvingDate { get; set; }
    }
}
