/*
 * Sorting calls, each an async method returning a WebResult over its response model, with request
 * routing carried by the attribute on the method. Most calls name a HomePageApi endpoint key and
 * an explicit RequestMethod and set handleResponseWithUserAlert. The pens and metadata calls
 * instead give a literal path with useRemote set. Every call sets useDevicePairingAuth.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface ISortingApiService
    {
        [ApiHomePage(HomePageApi.SortingReport, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<SortingReportResponseModel>> GetSortingReport(int shiftId, int limit);

        [ApiHomePage(HomePageApi.SortingScheduler, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<SchedulerModel>> GetSortingGateSchedulerData(int relativeWeek);

        [ApiHomePage(HomePageApi.SortingQuick, RequestMethod.Post, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> SetQuickSortForAnimal(int animalId, int? penId);

        /// <summary>
        /// This method and the next set neither a verb nor handleResponseWithUserAlert in their
        /// attribute, unlike the ApiHomePage calls around them.
        /// </summary>
        [ApiUrl("/v1/sorting/pens", useRemote: true, useDevicePairingAuth: true)]
        Task<WebResult<SortingPensModel>> GetSortingPens();

        [ApiUrl("/v1/sorting/metadata", useRemote: true, useDevicePairingAuth: true)]
        Task<WebResult<SortingGateMetaDataModel>> GetSortingGateMetaData();

        /// <summary>
        /// Task ids arrive here as a list of strings, while the single-task calls below take an int
        /// taskId.
        /// </summary>
        [ApiHomePage(HomePageApi.SortingTasks, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<SortingTasksModel>> GetSortingTasks(List<string> ids);

        /// <summary>
        /// GetSortingTask, CreateSortingTask, SaveSortingTask and DeleteSortingTask all use the
        /// SortingTask key and differ only by verb: Get, Post, Put and Delete.
        /// </summary>
        [ApiHomePage(HomePageApi.SortingTask, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<SortingTaskModel>> GetSortingTask(int taskId);

        [ApiHomePage(HomePageApi.SortingTask, RequestMethod.Post, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> CreateSortingTask(SortingTaskModel task);

        [ApiHomePage(HomePageApi.SortingTask, RequestMethod.Put, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> SaveSortingTask(SortingTaskModel task);

        [ApiHomePage(HomePageApi.SortingTask, RequestMethod.Delete, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> DeleteSortingTask(int taskId);

        [ApiHomePage(HomePageApi.SortingShiftsPagination, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<ShiftsHistoryModel>> GetShiftsHistory();
    }
}
