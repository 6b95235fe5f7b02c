/*
 * Holds one finishing-stage entry of an animal's timeline, from birth or herd entry through
 * castration, backgrounding and finishing. Every date is read through EpochDateTimeConverter, and
 * a missing date stays null.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Timeline
{
    public class TimelineFinishResult : ITimelineResult
    {
        /// <summary>
        /// The life-cycle status reuses the LactationStatuses enum and goes through the same
        /// converter as the breeding entry's lactation status.
        /// </summary>
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public LactationStatuses LifeCycleStatus { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? BirthDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? HerdEntryDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? CastrationDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? StartBackgroundDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? StartFinishingDate { get; set; }

        public int? AgeOrEntryInDays { get; set; }
    }
}
