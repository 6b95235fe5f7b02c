using System.Collections.Generic;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// The sorting report of one shift. Meta is the report meta of every report run, which
    /// carries the per-pen counts of the sorting gate.
    /// </summary>
    public class SortingReportResponseModel
    {
        public RunReportMetaDataModel Meta { get; set; }

        public List<SortingReportRowModel> Rows { get; set; }
    }
}
