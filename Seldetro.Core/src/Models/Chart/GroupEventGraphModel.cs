/*
 * Group routine event point read from JSON: its type and its time, read through a UTC date
 * converter.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;
using System;

namespace Seldetro.Core.Models.Chart
{
    public class GroupEventGraphModel : EventGraphModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public GroupRoutineEventType Name { get; set; }

        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime X { get; set; }
    }

}
