/*
 * Groups the animals of a sorting report, pen by pen, by sorting reason, and does the work on a
 * background task. Each row finds or creates its pen through GetSortingReportPen. The row then
 * goes into a group keyed by its main reason, or, for a manual sort with a task name, by that name
 * with any trailing time removed; its animal is added and the group count is raised. Pens in the
 * meta counts of unidentified and unassigned animals then get count-only groups. The inherited pen
 * list is cleared at the start of each call, and that same list is returned.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.SortingGate;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.SortingGate.SortingReport
{
    [Versioning(ViewModelType.SortingReasonSortingReport, "1.0")]
    public class SortingReasonSortingReport : BaseSortingReport
    {
        public override Task<System.Collections.Generic.List<SortingReportPenModel>> GetSortingReportPens(SortingReportResponseModel reportResponse)
        {
            return Task.Run(() =>
            {
                _sortingReportPens.Clear();
                foreach (var row in reportResponse.Rows)
                {
                    var sortingReportPenModel = GetSortingReportPen(row);
                    
                    var sortingReasonValue = row.SortingReasonCalculation.MainReason;
                    var reportName = sortingReasonValue;
                    string groupName;

                    // Only a manual sort with a non-empty task name is keyed by task. The
                    // comparison ignores case, and the group shows the task's display value
                    // instead of a translated reason.
                    if (sortingReasonValue.ToLower() == SortingReportType.Manual.ToString().ToLower() && !string.IsNullOrEmpty(row.SortingTaskNameCalculation?.Value))
                    {
                        sortingReasonValue = row.SortingTaskNameCalculation.Value;
                        groupName = row.SortingTaskNameCalculation.DisplayValue;
                    }
                    else
                        groupName = TextSourceValueConverter.Instance.GetTranslation(sortingReasonValue);

                    // Manual tasks that differ only by a trailing time fall into one group, and
                    // the group keeps the display name of the first row seen.
                    sortingReasonValue = GetUniqueGroupKey(sortingReasonValue);

                    var sortingReportPenGroupModel = sortingReportPenModel.SortingReportPenGroupModelItems?.FirstOrDefault(g => g.GroupKey.Equals(sortingReasonValue));
                    if (sortingReportPenGroupModel == null)
                    {
                        // Themes are looked up with the unmodified main reason, so task-keyed
                        // groups get the manual reason's icon.
                        var themes = ReportHelper.GetThemesByReportName(reportName);
                        sortingReportPenGroupModel = new SortingReportPenGroupModel
                        {
                            GroupKey = sortingReasonValue,
                            GroupName = groupName,
                            GroupIcon = themes.Item1,
                            TintColor = "#178B82",
                            AnimalItems = new ObservableCollection<AnimalItem>()
                        };
                        sortingReportPenModel.SortingReportPenGroupModelItems?.Add(sortingReportPenGroupModel);
                    }

                    // This counts every row, including the row that created the group.
                    sortingReportPenGroupModel.GroupCount++;
                    AddAnimalToPenGroup(row, sortingReportPenGroupModel);
                }
                AddGroupsWithoutAnimals(reportResponse.Meta.UndefinedAnimalsCountPerPen, TextSourceValueConverter.Instance.GetTranslation("UnidentifiedAnimals"), "unidentified_animals");
                AddGroupsWithoutAnimals(reportResponse.Meta.UnsignedAnimalsCountPerPen, TextSourceValueConverter.Instance.GetTranslation("UnassignedTags"), "maintenance");

                return _sortingReportPens;
            });
        }

        private void AddGroupsWithoutAnimals(System.Collections.Generic.IEnumerable<SortingPenCowsModel> animalsCountPerPen, string groupName, string groupIcon)
        {
            foreach (var sortingPenCowsModel in animalsCountPerPen ?? System.Linq.Enumerable.Empty<SortingPenCowsModel>())
            {
                // Pens are matched by SortingPenId against the meta entry's pen name, and
                // AddSortingPen supplies a new pen when none matches.
                var sortingReportPenModel = _sortingReportPens.FirstOrDefault(p => p.SortingPenId.Equals(sortingPenCowsModel.PenName));
                sortingReportPenModel = sortingReportPenModel ?? AddSortingPen(sortingPenCowsModel.PenName);
                AddPenGroupWithoutAnimals(sortingPenCowsModel, sortingReportPenModel, sortingPenCowsModel?.ToString(), groupName, groupIcon);
            }
        }

        private void AddPenGroupWithoutAnimals(SortingPenCowsModel animalsCountPerPen, SortingReportPenModel sortingReportPenModel, string groupKey, string groupName, string groupIcon)
        {
            // A zero or negative count adds no group. Otherwise a new group is appended without
            // checking for an existing key.
            if (animalsCountPerPen == null || animalsCountPerPen.CowsCount <= 0)
                return;

            const string tintColor = "#178B82";
            sortingReportPenModel.SortingReportPenGroupModelItems.Add(new SortingReportPenGroupModel
            {
                GroupKey = groupKey,
                GroupName = groupName,
                GroupIcon = groupIcon,
                TintColor = tintColor,
                GroupCount = animalsCountPerPen.CowsCount
            });
        }

        private string GetUniqueGroupKey(string sortingReasonValue)
        {
            // The five characters that end one before the last must parse as HH:mm. If they do,
            // the last seven characters (the time plus one character on each side) are cut and the
            // rest is trimmed. For example, "Feed check (08:30)" becomes "Feed check", while "Feed
            // check 08:30" is left unchanged because " 08:3" does not parse.
            if (sortingReasonValue.Length > 7 && DateTime.TryParseExact(sortingReasonValue.Substring(sortingReasonValue.Length - 6, 5), "HH:mm", null, System.Globalization.DateTimeStyles.None, out _))
            {
                sortingReasonValue = sortingReasonValue.Remove(sortingReasonValue.Length - 7).Trim();
            }
            return sortingReasonValue;
        }
    }
}
