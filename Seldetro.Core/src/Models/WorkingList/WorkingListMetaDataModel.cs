using System.Collections.Generic;
using Seldetro.Core.Models.WorkingList.ApiModels;

namespace Seldetro.Core.Models.WorkingList
{
    /// <summary>
    /// The reports working lists can be built from.
    /// </summary>
    public class WorkingListMetaDataModel
    {
        public List<WorkingListReportModel> Reports { get; set; }
    }
}
