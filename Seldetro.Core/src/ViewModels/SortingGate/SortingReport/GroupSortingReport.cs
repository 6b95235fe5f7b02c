/*
 * Clears the inherited _sortingReportPens and rebuilds it on a worker thread. Each row's group
 * name serves as both the group key and its caption, with the "group" icon name. The same
 * inherited list is returned.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.SortingGate;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.SortingGate.SortingReport
{
    /// <summary>
    /// Groups each pen's animals by the herd group they belong to.
    /// </summary>
    [Versioning(ViewModelType.GroupSortingReport, "1.0")]
    public class GroupSortingReport : BaseSortingReport
    {
        public override Task<List<SortingReportPenModel>> GetSortingReportPens(SortingReportResponseModel reportResponse)
        {
            return Task.Run(() =>
            {
                _sortingReportPens.Clear();
                foreach (var row in reportResponse.Rows ?? new List<SortingReportRowModel>())
                {
                    // Rows with no group name all land in one group keyed and captioned by the
                    // empty string.
                    var groupName = row.GroupNameCalculation ?? string.Empty;
                    AddAnimalToPenGroup(row, groupName, groupName, "group");
                }

                return _sortingReportPens;
            });
        }
    }
}
