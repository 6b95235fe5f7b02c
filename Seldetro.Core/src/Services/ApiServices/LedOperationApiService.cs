/*
 * Wraps the server's LED operation endpoints as async calls: switching LEDs on and off, reading
 * and setting a global operation status, reading two reports, and listing, creating, editing,
 * enabling and deleting LED tasks. Every method gets its URL from the shared _dettacher, using its
 * own method name as the key and adding route values in an object array where an id is needed. It
 * then hands the request to ApiHelper.HttpServiceInstance and returns that WebResult unchanged.
 * The only field is the dettacher, so the class itself imposes no order of calls.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Infra;
using System.Threading.Tasks;
using Seldetro.Core.Models.Led;
using Seldetro.Core.Models.LedLightning;
using Seldetro.Core.Models.LedLightning.API;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Requests;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.WorkingList.ApiModels;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.ExpectedCalving;
using Seldetro.Core.Models.DataSharing;

namespace Seldetro.Core.Services.ApiServices
{
    public class LedOperationApiService : ILedOperationApiService
    {
        /// <summary>
        /// 
        /// Current Api dettacher
        /// 
        /// </summary>
        private AttributeDettacher<ILedOperationApiService> _dettacher;

        public LedOperationApiService()
        {
            // The base URL is passed as a delegate, not a string, so the value used is whatever
            // ApiHelper.LoginServiceInstance.BaseUrl holds when the dettacher invokes it.
            _dettacher = AttributeDettacher<ILedOperationApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        public async Task<WebResult<ErrorModelResult>> TurnOnLed(TurnOnLedModel turnOnLedModel)
        {
            // Turning on is sent as a POST, while turning off below uses PUT; both pass "Result"
            // as the final argument.
            return await ApiHelper.HttpServiceInstance.PostAsync<TurnOnLedModel, ErrorModelResult>(
                _dettacher.GetApiData(nameof(TurnOnLed)),
                turnOnLedModel, "Result");
        }

        public async Task<WebResult<ErrorModelResult>> TurnOffLed(TurnOffLedModel turnOffLedModel)
        {
            return await ApiHelper.HttpServiceInstance.PutAsync<TurnOffLedModel, ErrorModelResult>(
                _dettacher.GetApiData(nameof(TurnOffLed)),
                turnOffLedModel, null, "Result");
        }

        public async Task<WebResult<ErrorModelResult>> SetGlobalLedOperationStatus(LedOperationActivationModel model)
        {
            // The body type argument is object rather than LedOperationActivationModel, and no
            // "Result" argument is passed, unlike the turn on and turn off calls.
            return await ApiHelper.HttpServiceInstance.PutAsync<object, ErrorModelResult>(
                _dettacher.GetApiData(nameof(SetGlobalLedOperationStatus)),
                model);
        }

        public async Task<WebResult<LedOperationActivationModel>> GetGlobalLedOperationStatus()
        {
            // Reads back the same LedOperationActivationModel type that
            // SetGlobalLedOperationStatus sends.
            return await ApiHelper.HttpServiceInstance.GetAsync<LedOperationActivationModel>(
                _dettacher.GetApiData(nameof(GetGlobalLedOperationStatus)));
        }

        public async Task<WebResult<LedWorkingListResult>> GetLedTasks()
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<LedWorkingListResult>(
                _dettacher.GetApiData(nameof(GetLedTasks))
                );
        }

        public async Task<WebResult<ReportListModel>> GetLedReportList()
        {
            // Of the GET calls in this class, only this one passes null and "Result" after the
            // URL.
            return await ApiHelper.HttpServiceInstance.GetAsync<ReportListModel>(
                _dettacher.GetApiData(nameof(GetLedReportList))
                , null, "Result");
        }

        public async Task<WebResult<EmpyWebResult>> DeleteLedTask(int workingListId)
        {
            // workingListId is the only route value and nothing is sent as a body.
            return await ApiHelper.HttpServiceInstance.DeleteAsync<EmpyWebResult>(
                _dettacher.GetApiData(nameof(DeleteLedTask), new object[] { workingListId }));
        }

        public async Task<WebResult<LedReportApiModel>> GetLedLightningReport()
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<LedReportApiModel>(
                _dettacher.GetApiData(nameof(GetLedLightningReport))
            );
        }

        public async Task<WebResult<EmpyWebResult>> ToggleLedTaskEnabled(int ledTaskId, LedTaskEnabledModel model)
        {
            // The id in the URL comes from the separate ledTaskId argument, not from the model,
            // which is sent as the PUT body.
            return await ApiHelper.HttpServiceInstance.PutAsync<LedTaskEnabledModel, EmpyWebResult>(
                _dettacher.GetApiData(nameof(ToggleLedTaskEnabled), new object[] { ledTaskId }),
                model
            );
        }

        public async Task<WebResult<LedWorkingListApiModel>> CreateNewLedTask(LedWorkingListApiModel ledTaskModel)
        {
            // Posts the task with no route value and expects the same LedWorkingListApiModel type
            // back.
            return await ApiHelper.HttpServiceInstance.PostAsync<LedWorkingListApiModel, LedWorkingListApiModel>(
                _dettacher.GetApiData(nameof(CreateNewLedTask)),
                ledTaskModel
            );
        }

        public async Task<WebResult<LedWorkingListApiModel>> EditLedTask(LedWorkingListApiModel workingList)
        {
            // The route value is read from workingList.Id while the argument array is built,
            // before the call, so a null workingList throws NullReferenceException here and no
            // request is sent.
            return await ApiHelper.HttpServiceInstance.PutAsync<LedWorkingListApiModel, LedWorkingListApiModel>(
                _dettacher.GetApiData(nameof(EditLedTask), new object[] { workingList.Id }),
                workingList);
        }
    }
}
