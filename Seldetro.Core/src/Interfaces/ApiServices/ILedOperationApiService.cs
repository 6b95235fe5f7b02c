/*
 * Declares calls for LED operation: turning LEDs on and off, the global activation status,
 * scheduled LED tasks and LED reports. Scheduled tasks use two routes: the plural one for listing
 * and creating, and the singular one for editing and deleting. Enabling a task is toggled on a
 * route of its own. Several types are written with partial Models namespaces because their
 * namespaces are not imported.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.LedLightning;
using Seldetro.Core.Models.LedLightning.API;
using Seldetro.Core.Models.Responses;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface ILedOperationApiService
    {
        /// <summary>
        /// Turning on is a POST to the ad hoc task route, while turning off is a PUT on its own
        /// route.
        /// </summary>
        [ApiHomePage(HomePageApi.LedOperationAdhocTask, RequestMethod.Post, true, true, false)]
        Task<WebResult<ErrorModelResult>> TurnOnLed(TurnOnLedModel turnOnLedModel);

        [ApiHomePage(HomePageApi.LedOperationTurnLedOff, RequestMethod.Put, true, true, false)]
        Task<WebResult<ErrorModelResult>> TurnOffLed(TurnOffLedModel turnOffLedModel);
        
        /// <summary>
        /// Set and get share one route, split by verb, with the same activation model in both
        /// directions.
        /// </summary>
        [ApiHomePage(HomePageApi.SystemLedOperationActivation, RequestMethod.Put, true, true, false)]
        Task<WebResult<ErrorModelResult>> SetGlobalLedOperationStatus(Models.Led.LedOperationActivationModel model);

        [ApiHomePage(HomePageApi.SystemLedOperationActivation, RequestMethod.Get, true, true, false)]
        Task<WebResult<Models.Led.LedOperationActivationModel>> GetGlobalLedOperationStatus();
        
        [ApiHomePage(HomePageApi.LedOperationScheduLedTasks, RequestMethod.Get, true, true, false)]
        Task<WebResult<Models.WorkingList.ApiModels.LedWorkingListResult>> GetLedTasks();
        
        [ApiHomePage(HomePageApi.LedOperationReports, RequestMethod.Get, true, true, false)]
        Task<WebResult<Models.Led.ReportListModel>> GetLedReportList();
        
        [ApiHomePage(HomePageApi.LedOperationScheduLedTask, RequestMethod.Delete, true, true, false)]
        Task<WebResult<EmpyWebResult>> DeleteLedTask(int taskId);
        
        [ApiHomePage(HomePageApi.LedOperationLedLightingReport, RequestMethod.Get, true, true, false)]
        Task<WebResult<LedReportApiModel>> GetLedLightningReport(); 
        
        /// <summary>
        /// Takes the task id separately from the model, unlike EditLedTask, which takes only the
        /// model.
        /// </summary>
        [ApiHomePage(HomePageApi.LedOperationScheduLedTaskEnabled, RequestMethod.Put, true, true, false)]
        Task<WebResult<EmpyWebResult>> ToggleLedTaskEnabled(int ledTaskId, Models.Led.LedTaskEnabledModel model);

        [ApiHomePage(HomePageApi.LedOperationScheduLedTasks, RequestMethod.Post, true, true, false)]
        Task<WebResult<Models.WorkingList.ApiModels.LedWorkingListApiModel>> CreateNewLedTask(Models.WorkingList.ApiModels.LedWorkingListApiModel ledTaskModel);

        [ApiHomePage(HomePageApi.LedOperationScheduLedTask, RequestMethod.Put, true, true, false)]
        Task<WebResult<Models.WorkingList.ApiModels.LedWorkingListApiModel>> EditLedTask(Models.WorkingList.ApiModels.LedWorkingListApiModel ledTask);
    }
}
