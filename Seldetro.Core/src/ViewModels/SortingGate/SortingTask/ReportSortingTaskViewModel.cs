using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask
{
    /// <summary>
    /// A task sorting the animals of a report, limited to the chosen groups when there are any.
    /// </summary>
    [Versioning(ViewModelType.ReportSortingTaskViewModel, "1.0")]
    public class ReportSortingTaskViewModel : AnimalsSortingTaskViewModel
    {
        public ISortingTaskSelectReportViewModel SortingTaskSelectReportViewModel { get; }

        public ReportSortingTaskViewModel()
        {
            SortingTaskSelectReportViewModel = new SortingTaskSelectReportViewModel(this);
        }

        public override async Task SetMetaData()
        {
            await base.SetMetaData();
            SortingTaskAddGroupsViewModel.SetTexts(SchedulerTaskType.Report);
            SortingTaskSelectReportViewModel.SetReports(SortingGateMetadata?.Reports);
        }
    }
}
