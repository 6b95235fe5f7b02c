/*
 * Base for the view-by report strategies. CreateSortingReport maps a view-by option to the report
 * class that builds pens for it, and each subclass fills the protected pen list from a report
 * response. The caller assigns ViewModel after creation.
 */
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.SortingGate;
using System.Threading.Tasks;
using System.Collections.Generic;
using Seldetro.Core.Attributes;

namespace Seldetro.Core.ViewModels.SortingGate.SortingReport
{
    [Versioning(ViewModelType.SortingReportFactory, "1.0")]
    public abstract class SortingReportFactory : ISortingReportFactory
    {
        /// <summary>
        /// The list is created once per instance in the constructor, so one report object reuses
        /// the same list across calls.
        /// </summary>
        protected List<SortingReportPenModel> _sortingReportPens { get; set; }

        public SortingReportViewModel ViewModel { get; set; }

        protected SortingReportFactory()
        {
            _sortingReportPens = new List<SortingReportPenModel>();
        }

        public static ISortingReportFactory CreateSortingReport(SortingReportViewByOption viewByOption)
        {
            switch (viewByOption)
            {
                case SortingReportViewByOption.AnimalNumber:
                    return new AnimalSortingReport();
                case SortingReportViewByOption.SortingReason:
                    return new SortingReasonSortingReport();
                case SortingReportViewByOption.Group:
                    return new GroupSortingReport();
                // Any other option returns null rather than throwing.
                default:    
                    return null;
            } 
        }
        public abstract Task<List<SortingReportPenModel>> GetSortingReportPens(SortingReportResponseModel reportResponse);

        /// <summary>
        /// Maps an animal's sorted status to a hex background color; any unlisted status gives an
        /// empty string.
        /// </summary>
        protected string GetAnimalItemColor(AnimalSortedStatus animalSortedStatus)
        {
            switch (animalSortedStatus)
            {
                case AnimalSortedStatus.Sorted:
                    return "#D0E8E6";
                case AnimalSortedStatus.NotSorted:
                    return "#EBEAEB";
                case AnimalSortedStatus.Uncertain:
                    return "#f2d3a8";
                default:
                    return string.Empty;
            }
        }
    }
}
