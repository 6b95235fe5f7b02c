/*
 * Holds one report run: its metadata, the column definitions, and rows keyed by column key.
 * Per-cell colouring, per-row navigation and row actions sit alongside the rows.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Reports
{
    public class ReportResponseModel
    {
        public RunReportMetaDataModel Meta { get; set; }
        
        public List<ReportColumnModel> Columns { get; set; }

        public List<Dictionary<string,object>> Rows { get; set; }

        public List<ReportCellColorModel> Coloring { get; set; }

        public List<ReportRowNavigationModel> Navigation { get; set; }
        
        public List<RowActionsModel> RowActions { get; set; }
    }
}
