using Seldetro.Core.Models.WorkingList.Wrappers;

namespace Seldetro.Core.Models.WorkingList.ApiModels
{
    /// <summary>
    /// A report that working lists and LED tasks can be built from; Name is a translation key.
    /// </summary>
    public class WorkingListReportApiModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public QuickFilter QuickFilter { get; set; }
    }
}
