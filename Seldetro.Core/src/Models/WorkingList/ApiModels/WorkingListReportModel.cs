using Seldetro.Core.Models.WorkingList.Wrappers;

namespace Seldetro.Core.Models.WorkingList.ApiModels
{
    /// <summary>
    /// A working-list report as the app keeps it in the working-list metadata.
    /// </summary>
    public class WorkingListReportModel
    {
        public WorkingListReportModel(WorkingListReportApiModel apiModel)
        {
            Id = apiModel.Id;
            Name = apiModel.Name;
            QuickFilter = apiModel.QuickFilter;
        }

        public int Id { get; }

        public string Name { get; }

        public QuickFilter QuickFilter { get; }
    }
}
