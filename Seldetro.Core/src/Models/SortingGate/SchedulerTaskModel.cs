using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// A task as the scheduler lists it, once for each day (Date) and shift (ShiftId) it sorts on.
    /// ShiftTitle and IsPastShift are filled by the app from the shift the task was opened from.
    /// </summary>
    public class SchedulerTaskModel
    {
        public int Id { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public SchedulerTaskType Type { get; set; }

        public string TaskName { get; set; }

        public string TintColor { get; set; }

        public string IconName { get; set; }

        public SchedulerTaskMetaModel Meta { get; set; }

        public int ShiftId { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? Date { get; set; }

        public string ShiftTitle { get; set; }

        public bool IsPastShift { get; set; }
    }
}
