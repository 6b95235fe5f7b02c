using System;
using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// A sorting task: which animals (by id, group or report) go to the gate and when. TaskName,
    /// TintColor, IconName, AnimalsAsString and Subtitle are filled by the app for display.
    /// </summary>
    public class SortingTaskModel
    {
        public int TaskId { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public SchedulerTaskType Type { get; set; }

        public ScheduleModel Schedule { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? Date { get; set; }

        public List<string> Animals { get; set; } = new List<string>();

        public List<int> Groups { get; set; } = new List<int>();

        public int? PenId { get; set; }

        public int? ReportId { get; set; }

        public string ReportFilter { get; set; }

        public string Comment { get; set; }

        public string TaskName { get; set; }

        public string TintColor { get; set; }

        public string IconName { get; set; }

        public string AnimalsAsString { get; set; }

        public string Subtitle { get; set; }
    }
}
