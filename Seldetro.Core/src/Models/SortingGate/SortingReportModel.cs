namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// A report a sorting task can sort by.
    /// </summary>
    public class SortingReportModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
