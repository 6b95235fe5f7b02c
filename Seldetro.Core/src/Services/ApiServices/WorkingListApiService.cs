/*
 * Exposes working-list operations as calls on the shared HTTP service: listing lists and reports,
 * create, edit, delete, and fetching one list's results. The dettacher is built in a readonly
 * field initializer instead of a constructor. Each method passes the dettacher's request data to
 * the HTTP service and returns its task unawaited.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.WorkingList.ApiModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Seldetro.Core.Services.ApiServices
{
    public class WorkingListApiService : IWorkingListApiService
    {
        /// <summary>
        /// BaseUrl is read inside the lambda, so each invocation gets the login service's value at
        /// that moment, not at construction.
        /// </summary>
        private readonly AttributeDettacher<IWorkingListApiService> _dettacher = AttributeDettacher<IWorkingListApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);

        public Task<WebResult<List<WorkingListApiModel>>> GetWorkingLists()
        {
            // Passes null where other calls pass a parameter dictionary, and "Result" as the last
            // argument, just as GetWorkingListReports does.
            return ApiHelper.HttpServiceInstance.GetAsync<List<WorkingListApiModel>>(_dettacher.GetApiData(), null, "Result");
        }

        public Task<WebResult<WorkingListApiModel>> CreateNewWorkingList(WorkingListApiModel workingList)
        {
            return ApiHelper.HttpServiceInstance.PostAsync<WorkingListApiModel, WorkingListApiModel>(_dettacher.GetApiData(), workingList);
        }

        public Task<WebResult<WorkingListApiModel>> EditWorkingList(WorkingListApiModel workingList)
        {
            // No name or id goes to the dettacher here, unlike DeleteWorkingList and
            // GetWorkingListResults, and the whole working list is sent as the PUT body.
            return ApiHelper.HttpServiceInstance.PutAsync<WorkingListApiModel, WorkingListApiModel>(_dettacher.GetApiData(), workingList);
        }

        public Task<WebResult<List<WorkingListReportApiModel>>> GetWorkingListReports()
        {
            return ApiHelper.HttpServiceInstance.GetAsync<List<WorkingListReportApiModel>>(_dettacher.GetApiData(), null, "Result");
        }

        public Task<WebResult<EmpyWebResult>> DeleteWorkingList(int workingListId)
        {
            return ApiHelper.HttpServiceInstance.DeleteAsync<EmpyWebResult>(_dettacher.GetApiData("DeleteWorkingList", workingListId));
        }

        public Task<WebResult<WorkingListResultsApiModel>> GetWorkingListResults(int workingListId)
        {
            return ApiHelper.HttpServiceInstance.GetAsync<WorkingListResultsApiModel>(_dettacher.GetApiData("GetWorkingListResults", workingListId));
        }
    }
}
