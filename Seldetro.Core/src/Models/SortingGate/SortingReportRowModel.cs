using Seldetro.Core.Enums;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// One sorted animal of the sorting report; each property is named after its report column.
    /// </summary>
    public class SortingReportRowModel
    {
        public string AnimalIdCalculation { get; set; }

        public string SortingPenCalculation { get; set; }

        public AnimalSortedStatus SortedStatusCalculation { get; set; }

        public SortingReasonModel SortingReasonCalculation { get; set; }

        public DynamicLocalizationModel SortingTaskNameCalculation { get; set; }

        public string GroupNameCalculation { get; set; }
    }
}
