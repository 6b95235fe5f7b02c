using System.Collections.Generic;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// The gate's shifts, pens and reports that sorting tasks choose from.
    /// </summary>
    public class SortingGateMetaDataModel
    {
        public List<SortingShiftModel> Shifts { get; set; }

        public List<SortingPenModel> Pens { get; set; }

        public List<SortingReportModel> Reports { get; set; }
    }
}
