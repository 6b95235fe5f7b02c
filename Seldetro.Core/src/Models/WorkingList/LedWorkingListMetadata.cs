using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.WorkingList.ApiModels;

namespace Seldetro.Core.Models.WorkingList
{
    /// <summary>
    /// What LED tasks are built from: the working-list reports. Reports is empty until
    /// InitMetadata has run, and stays empty when they cannot be loaded.
    /// </summary>
    public class LedWorkingListMetadata
    {
        public List<WorkingListReportModel> Reports { get; private set; } = new List<WorkingListReportModel>();

        public async Task InitMetadata(IAppServices appServices)
        {
            var metaData = await appServices.WorkingListService.GetMetaData();
            Reports = metaData?.Reports ?? new List<WorkingListReportModel>();
        }
    }
}
