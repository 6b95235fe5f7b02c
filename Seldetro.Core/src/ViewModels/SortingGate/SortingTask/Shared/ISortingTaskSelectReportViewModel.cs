/*
 * Report picker for a sorting task with an optional text filter: observable report items and a
 * selection, flags for showing, using and enabling the filter, the filter string, a filter
 * command, and SetReports and SetReport.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ISortingTaskSelectReportViewModel
    {
        SelectItemModel<SortingReportModel> ReportSelectedItem { get; set; }

        ObservableCollection<SelectItemModel<SortingReportModel>> ReportsItemsSource { get; set; }

        bool ShowFilter { get; set; }

        bool WithReportFilter { get; set; }

        string ReportFilter { get; set; }

        bool IsReportFilterEnabled { get; set; }

        void SetReport();

        void SetReports(List<SortingReportModel> reports);

        ICommand WithReportFilterCommand { get; }
    }
}
