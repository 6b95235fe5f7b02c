/*
 * Loads working-list report metadata from the data service on first request and caches it for
 * later calls.
 */
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.WorkingList;
using Seldetro.Core.Models.WorkingList.ApiModels;
using MvvmCross;

namespace Seldetro.Core.Services
{
    public class WorkingListService : IWorkingListService
    {
        private WorkingListMetaDataModel _workingListMetaData;

        public async Task<WorkingListMetaDataModel> GetMetaData()
        {
            // The result is cached only after a successful, non-empty load. An error or empty
            // result returns null and leaves the field null, so the next call queries the data
            // service again.
            if (_workingListMetaData == null)
            {
                var result = await Mvx.IoCProvider.Resolve<IDataService>().GetWorkingListReports();
                if (!result.HasError && result.Data != null && result.Data.Any())
                {
                    // Each API report is wrapped in a WorkingListReportModel, keeping the order
                    // the data service returned.
                    _workingListMetaData = new WorkingListMetaDataModel 
                    { 
                        Reports = result.Data.Select(apiReport => new WorkingListReportModel(apiReport)).ToList()
                    };
                }
            }
            return _workingListMetaData;
        }
    }
}
