/*
 * Exposes sorting gate operations as calls on the shared HTTP service: the report, metadata,
 * scheduler, pens, sorting tasks, quick sort and shift history. Each method gets request data from
 * the dettacher, which is also given the method name and id for single-task calls. It builds any
 * parameter dictionary it needs and returns the service's task unawaited.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Requests;
using Seldetro.Core.Models.SortingGate;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Seldetro.Core.Services.ApiServices
{
    public class SortingApiService : ISortingApiService
    {
        private AttributeDettacher<ISortingApiService> _dettacher;

        public SortingApiService()
        {
            // BaseUrl is read inside the lambda, so each invocation sees the login service's
            // current value instead of one fixed at construction.
            _dettacher = AttributeDettacher<ISortingApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        public Task<WebResult<SortingReportResponseModel>> GetSortingReport(int shiftId, int limit)
        {
            // Starts from the shared report parameters for the given limit and then always adds
            // isRefresh=true.
            var paramDictionary = ApiHelper.GetReportQueryParameters(limit);
            paramDictionary.Add("isRefresh", "true");
            // Only a positive shiftId is sent. For example, shiftId 4 adds shiftId=4, while 0 or a
            // negative value leaves the key out.
            if (shiftId > 0)//if user select the value 
            {
                paramDictionary.Add("shiftId", shiftId.ToString());
            }

            return ApiHelper.HttpServiceInstance.GetAsync<SortingReportResponseModel>(_dettacher.GetApiData(),
                                                                                    paramDictionary,
                                                                                    "Result");
        }

        public Task<WebResult<SortingGateMetaDataModel>> GetSortingGateMetaData()
        {
            return ApiHelper.HttpServiceInstance.GetAsync<SortingGateMetaDataModel>(_dettacher.GetApiData(),
                                                                                    new Dictionary<string, string>() { { "filter", "all" } },
                                                                                    null);
        }

        public Task<WebResult<SchedulerModel>> GetSortingGateSchedulerData(int relativeWeek)
        {
            // Any relativeWeek, including a negative one, is passed through unchecked as its
            // ToString text.
            return ApiHelper.HttpServiceInstance.GetAsync<SchedulerModel>(_dettacher.GetApiData(),
                                                                          new Dictionary<string, string>() { { "relativeWeek", relativeWeek.ToString() } },
                                                                          null);
        }

        public Task<WebResult<EmpyWebResult>> SetQuickSortForAnimal(int animalId, int? penId)
        {
            // penId may be null and is passed unchanged into the QuickSortRequest body alongside
            // animalId.
            return ApiHelper.HttpServiceInstance.PostAsync<QuickSortRequest, EmpyWebResult>(_dettacher.GetApiData(), new QuickSortRequest(animalId, penId));
        }

        public Task<WebResult<SortingPensModel>> GetSortingPens()
        {
            return ApiHelper.HttpServiceInstance.GetAsync<SortingPensModel>(_dettacher.GetApiData());
        }

        public Task<WebResult<SortingTasksModel>> GetSortingTasks(List<string> ids)
        {
            // The ids are sent as one comma-joined value, so ["3", "7"] becomes ids=3,7. An empty
            // list sends an empty string, and a null list makes string.Join throw
            // ArgumentNullException before any request.
            return ApiHelper.HttpServiceInstance.GetAsync<SortingTasksModel>(_dettacher.GetApiData(),
                                                                             new Dictionary<string, string>() { { "ids", string.Join(",", ids) } },
                                                                             null);
        }

        public Task<WebResult<SortingTaskModel>> GetSortingTask(int taskId)
        {
            return ApiHelper.HttpServiceInstance.GetAsync<SortingTaskModel>(_dettacher.GetApiData("GetSortingTask", taskId));
        }

        public Task<WebResult<EmpyWebResult>> CreateSortingTask(SortingTaskModel task)
        {
            // task.TaskId is read before the request, so a null task throws
            // NullReferenceException. The same TaskId goes to the dettacher, and the full task is
            // posted as the body.
            return ApiHelper.HttpServiceInstance.PostAsync<SortingTaskModel, EmpyWebResult>(_dettacher.GetApiData("CreateSortingTask", task.TaskId), task);
        }

        public Task<WebResult<EmpyWebResult>> SaveSortingTask(SortingTaskModel task)
        {
            // Mirrors CreateSortingTask with PUT instead of POST and uses the same TaskId-based
            // request data.
            return ApiHelper.HttpServiceInstance.PutAsync<SortingTaskModel, EmpyWebResult>(_dettacher.GetApiData("SaveSortingTask", task.TaskId), task);
        }

        public Task<WebResult<EmpyWebResult>> DeleteSortingTask(int taskId)
        {
            return ApiHelper.HttpServiceInstance.DeleteAsync<EmpyWebResult>(_dettacher.GetApiData("DeleteSortingTask", taskId));
        }

        public Task<WebResult<ShiftsHistoryModel>> GetShiftsHistory()
        {
            return ApiHelper.HttpServiceInstance.GetAsync<ShiftsHistoryModel>(_dettacher.GetApiData());
        }
    }
}
