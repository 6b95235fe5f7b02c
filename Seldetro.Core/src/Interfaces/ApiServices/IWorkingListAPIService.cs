/*
 * Working-list calls as async methods returning WebResult, each routed by an ApiHomePage attribute
 * giving an endpoint key and a verb. handleResponseWithUserAlert and useDevicePairingAuth are set
 * on every one. Collection calls use the WorkingLists key, and calls on one list use WorkingList.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.WorkingList.ApiModels;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface IWorkingListApiService
    {
        [ApiHomePage(HomePageApi.WorkingLists, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<List<WorkingListApiModel>>> GetWorkingLists();

        /// <summary>
        /// Create (Post on WorkingLists) and edit (Put on WorkingList) both send and return a
        /// WorkingListApiModel, and the edit takes no separate id parameter.
        /// </summary>
        [ApiHomePage(HomePageApi.WorkingLists, RequestMethod.Post, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<WorkingListApiModel>> CreateNewWorkingList(WorkingListApiModel workingList);

        [ApiHomePage(HomePageApi.WorkingList, RequestMethod.Put, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<WorkingListApiModel>> EditWorkingList(WorkingListApiModel workingList);

        [ApiHomePage(HomePageApi.WorkingListReports, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<List<WorkingListReportApiModel>>> GetWorkingListReports();

        [ApiHomePage(HomePageApi.WorkingList, RequestMethod.Delete, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> DeleteWorkingList(int workingListId);

        [ApiHomePage(HomePageApi.WorkingList, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<WorkingListResultsApiModel>> GetWorkingListResults(int workingListId);
    }
}
