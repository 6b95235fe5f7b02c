/*
 * Holds the fields every event model here shares: the animal and event ids, when the event
 * happened and when the device reported it, the lactation it falls in, and whether it may be
 * edited or deleted.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events
{
    public class BaseEventModel
    {
        #region Properties

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EventType Type { get; set; }

        public int AnimalId { get; set; }

        public string AnimalName { get; set; }

        public int EventId { get; set; }

        /// <summary>
        /// The DateTime that the event was register.
        /// </summary>
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// The DateTime of the device when the event was registered.
        /// </summary>
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime ReportingDateTime { get; set; }

        public int LactationNumber { get; set; }

        /// <summary>
        /// Nullable, so a missing value stays distinct from day zero.
        /// </summary>
        public int? DaysInLactation { get; set; }

        public bool Deletable { get; set; }

        public bool Editable { get; set; }

        #endregion

        /// <summary>
        /// JsonIgnore keeps this flag out of the payload, so only client code sets or reads it.
        /// </summary>
        [JsonIgnore]
        public bool CanBeEmpty { get; set; }
    }
}
