using System.Collections.Generic;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// One week of the sorting gate scheduler.
    /// </summary>
    public class SchedulerModel
    {
        public List<SchedulerTaskModel> SchedulerTasks { get; set; }
    }
}
