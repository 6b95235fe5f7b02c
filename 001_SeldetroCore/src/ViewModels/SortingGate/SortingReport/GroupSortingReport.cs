using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.SortingGate;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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
                    var sortingReportPenModel = GetSortingReportPen(row);
                    var groupName = row.GroupNameCalculation ?? string.Empty;

                    var sortingReportPenGroupModel = sortingReportPenModel.SortingReportPenGroupModelItems.FirstOrDefault(g => g.GroupKey == groupName);
                    if (sortingReportPenGroupModel == null)
                    {
                        sortingReportPenGroupModel = new SortingReportPenGroupModel
                        {
                            GroupKey = groupName,
                            GroupName = groupName,
                            GroupIcon = "group",
                            TintColor = "#178B82",
                            AnimalItems = new ObservableCollection<AnimalItem>()
                        };
                        sortingReportPenModel.SortingReportPenGroupModelItems.Add(sortingReportPenGroupModel);
                    }

                    sortingReportPenGroupModel.GroupCount++;
                    AddAnimalToPenGroup(row, sortingReportPenGroupModel);
                }

                return _sortingReportPens;
            });
        }
    }
}
