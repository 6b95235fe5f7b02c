using System.Collections.Generic;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// The sorting tasks asked for by id.
    /// </summary>
    public class SortingTasksModel
    {
        public List<SortingTaskModel> SortingTasks { get; set; }
    }
}
