using System;
using System.Collections.Generic;
using Seldetro.Core.Helpers;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// One week of the sorting gate scheduler, from its first day StartDate.
    /// </summary>
    public class SchedulerModel
    {
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? StartDate { get; set; }

        public List<SchedulerTaskModel> SchedulerTasks { get; set; }
    }
}
