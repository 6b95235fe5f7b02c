namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// Extra flags of a scheduler task; QuickSort marks tasks made by a quick sort.
    /// </summary>
    public class SchedulerTaskMetaModel
    {
        public bool QuickSort { get; set; }
    }
}
