/*
 * Holds a report's new sort setting together with an optional past report time.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Reports
{
    public class ReportSortSavingModel
    {
        public int ReportId { get; set; }
        public long ReportUid { get; set; }
        public string NewSortBy { get; set; }

        public long? PastReportTime { get; set; }
    }
}
