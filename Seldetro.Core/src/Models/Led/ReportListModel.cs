using System.Collections.Generic;
using Seldetro.Core.Models.WorkingList.ApiModels;

namespace Seldetro.Core.Models.Led
{
    /// <summary>
    /// The reports that support LED lighting.
    /// </summary>
    public class ReportListModel
    {
        public List<WorkingListReportApiModel> Reports { get; set; }
    }
}
