using System.Collections.Generic;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// One pen of the sorting report with its groups of animals.
    /// </summary>
    public class SortingReportPenModel
    {
        public string SortingPenId { get; set; }

        public List<SortingReportPenGroupModel> SortingReportPenGroupModelItems { get; set; } = new List<SortingReportPenGroupModel>();
    }
}
