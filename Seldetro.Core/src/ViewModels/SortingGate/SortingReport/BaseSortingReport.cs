using System.Collections.ObjectModel;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingReport
{
    /// <summary>
    /// The pen and animal steps the report builders share on top of SortingReportFactory: a row
    /// is put in its pen, and its animal in a group of that pen.
    /// </summary>
    [Versioning(ViewModelType.BaseSortingReport, "1.0")]
    public abstract class BaseSortingReport : SortingReportFactory
    {
        /// <summary>
        /// The row's pen, created on first use.
        /// </summary>
        protected SortingReportPenModel GetSortingReportPen(SortingReportRowModel row)
        {
            return _sortingReportPens.FirstOrDefault(p => p.SortingPenId == row.SortingPenCalculation)
                   ?? AddSortingPen(row.SortingPenCalculation);
        }

        protected SortingReportPenModel AddSortingPen(string sortingPenId)
        {
            var sortingReportPenModel = new SortingReportPenModel
            {
                SortingPenId = sortingPenId
            };
            _sortingReportPens.Add(sortingReportPenModel);
            return sortingReportPenModel;
        }

        /// <summary>
        /// Counts the row's animal in the group of its pen with that key, created on first use.
        /// </summary>
        protected void AddAnimalToPenGroup(SortingReportRowModel row, string groupKey, string groupName, string groupIcon)
        {
            var sortingReportPenModel = GetSortingReportPen(row);
            var sortingReportPenGroupModel = sortingReportPenModel.SortingReportPenGroupModelItems.FirstOrDefault(g => g.GroupKey == groupKey);
            if (sortingReportPenGroupModel == null)
            {
                sortingReportPenGroupModel = new SortingReportPenGroupModel
                {
                    GroupKey = groupKey,
                    GroupName = groupName,
                    GroupIcon = groupIcon,
                    TintColor = "#178B82",
                    AnimalItems = new ObservableCollection<AnimalItem>()
                };
                sortingReportPenModel.SortingReportPenGroupModelItems.Add(sortingReportPenGroupModel);
            }

            sortingReportPenGroupModel.GroupCount++;
            AddAnimalToPenGroup(row, sortingReportPenGroupModel);
        }

        /// <summary>
        /// The tile's colour follows whether the animal was sorted.
        /// </summary>
        protected void AddAnimalToPenGroup(SortingReportRowModel row, SortingReportPenGroupModel sortingReportPenGroupModel)
        {
            if (sortingReportPenGroupModel.AnimalItems == null)
            {
                sortingReportPenGroupModel.AnimalItems = new ObservableCollection<AnimalItem>();
            }

            sortingReportPenGroupModel.AnimalItems.Add(new AnimalItem
            {
                Name = row.AnimalIdCalculation,
                BackgroundColor = GetAnimalItemColor(row.SortedStatusCalculation)
            });
        }
    }
}
