/*
 * Builds the list of sorting report pens asynchronously from a report response, and also holds a
 * settable SortingReportViewModel reference.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.ViewModels.SortingGate.SortingReport;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.SortingGate.SortingReport
{
    public interface ISortingReportFactory
    {
        Task<List<SortingReportPenModel>> GetSortingReportPens(SortingReportResponseModel reportResponse);

        SortingReportViewModel ViewModel { get; set; }
    }
}
