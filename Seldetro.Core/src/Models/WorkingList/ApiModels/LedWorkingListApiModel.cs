using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.WorkingList.ApiModels
{
    /// <summary>
    /// An LED task on the wire. Type tells which of the two task kinds it is: by report (groups
    /// and weekdays) or by animals (a start date and a number of days).
    /// </summary>
    public class LedWorkingListApiModel
    {
        public int? Id { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public LedTaskType Type { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsSuspendable { get; set; }

        public bool IsDeleteable { get; set; }

        public bool IsEditable { get; set; }

        [JsonConverter(typeof(SecondsToTimeSpanConverter))]
        public TimeSpan? StartTime { get; set; }

        [JsonConverter(typeof(SecondsToTimeSpanConverter))]
        public TimeSpan? EndTime { get; set; }
    }
}
