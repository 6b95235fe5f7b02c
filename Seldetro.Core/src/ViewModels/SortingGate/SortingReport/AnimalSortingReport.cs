/*
 * Lays the rows out by animal. It clears the inherited _sortingReportPens and rebuilds it from the
 * report rows on a worker thread. Every animal goes under the one "Animals" group with the
 * translated caption and the "cow" icon name. Each group's animals are then reordered, and the
 * same inherited list is returned.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.SortingGate;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.SortingGate.SortingReport
{
    /// <summary>
    /// Lists each pen's animals in one group, ordered by animal number.
    /// </summary>
    [Versioning(ViewModelType.AnimalSortingReport, "1.0")]
    public class AnimalSortingReport : BaseSortingReport
    {
        private const string AnimalsGroupKey = "Animals";

        public override Task<List<SortingReportPenModel>> GetSortingReportPens(SortingReportResponseModel reportResponse)
        {
            return Task.Run(() =>
            {
                _sortingReportPens.Clear();
                // A report with null or no rows yields an empty pen list.
                foreach (var row in reportResponse.Rows ?? new List<SortingReportRowModel>())
                {
                    AddAnimalToPenGroup(row, AnimalsGroupKey, TextSourceValueConverter.Instance.GetTranslation(AnimalsGroupKey), "cow");
                }

                // Shorter numbers first, so 2 comes before 10.
                foreach (var group in _sortingReportPens.SelectMany(p => p.SortingReportPenGroupModelItems))
                {
                    // Names of equal length compare as text, so 10 comes before 12. A null name
                    // counts as length 0 and sorts first.
                    group.AnimalItems = new ObservableCollection<AnimalItem>(group.AnimalItems.OrderBy(a => a.Name?.Length ?? 0).ThenBy(a => a.Name));
                }

                return _sortingReportPens;
            });
        }
    }
}
