/*
 * Holds one dashboard alert: its type, localization key, the kind, number and id of the related
 * entity, and when it happened. The three enums use StringEnumNotExistConverter and AlertDateTime
 * uses EpochDateTimeConverter.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Dashboard
{
    public class AlertModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public AlertTypes AlertType { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public AlertLocalization AlertLocalization { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EntityTypes EntityType { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime AlertDateTime { get; set; }

        public string EntityNumber { get; set; }

        public int? EntityId { get; set; }
    }
}
