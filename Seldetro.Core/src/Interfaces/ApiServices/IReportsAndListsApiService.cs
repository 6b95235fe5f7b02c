/*
 * Declares calls for animal, culled, group and numbered reports, a calving graph, un-culling an
 * animal and saving report sort orders. The report reads and the graph read are logged in limited
 * form, while the writes set no logging override.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Requests;
using Seldetro.Core.Models.Responses;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface IReportsAndListsApiService
    {
        /// <summary>
        /// This PUT on the is-culled route sends the request model and gets back an error result.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalIsculled, RequestMethod.Put, true, true, false)]
        Task<WebResult<ErrorModelResult>> RemoveAnimalFromCulled(IsCulledRequests culledModel);

        [ApiHomePage(HomePageApi.Animals, RequestMethod.Get, true, true, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<ReportResponseModel>> GetAnimalsBreeding(string filter, int limit, string sort);

        [ApiHomePage(HomePageApi.AnimalsCulled, RequestMethod.Get, true, true, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<ReportResponseModel>> GetCulledBreeding(string filter, int limit, string sort);

        /// <summary>
        /// Parameter order here is limit, filter, sort, but the animal and culled calls take
        /// filter, limit, sort, so positional arguments must follow each signature.
        /// </summary>
        [ApiHomePage(HomePageApi.Groups, RequestMethod.Get, true, true, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<ReportResponseModel>> GetGroupsBreeding(int limit, string filter, string sort);

        /// <summary>
        /// The generic report call picks its report by reportId and adds a column name for the
        /// filter and a flag for using the default filter.
        /// </summary>
        [ApiHomePage(HomePageApi.Report, RequestMethod.Get, true, true, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<ReportResponseModel>> GetReport(int reportId, string filterColumnName, string filter, bool useDefaultFilter, int limit, string sort);

        [ApiHomePage(HomePageApi.Graph, RequestMethod.Get, true, true, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<GraphResultModel>> GetExpectedCalvingGraph(int graphId);

        /// <summary>
        /// Each list has its own sort-change route; all four send and return the same
        /// ReportSortSavingModel.
        /// </summary>
        [ApiHomePage(HomePageApi.ReportChangeSort, RequestMethod.Put, true, true, false)]
        Task<WebResult<ReportSortSavingModel>> SaveReportSorting(ReportSortSavingModel model);

        [ApiHomePage(HomePageApi.AnimalsChangeSort, RequestMethod.Put, true, true, false)]
        Task<WebResult<ReportSortSavingModel>> SaveReportSortingAnimalListBreeding(ReportSortSavingModel model);

        [ApiHomePage(HomePageApi.AnimalsCulledChangeSort, RequestMethod.Put, true, true, false)]
        Task<WebResult<ReportSortSavingModel>> SaveReportSortingCulledListBreeding(ReportSortSavingModel model);

        [ApiHomePage(HomePageApi.GroupsChangesort, RequestMethod.Put, true, true, false)]
        Task<WebResult<ReportSortSavingModel>> SaveReportSortingGroupListBreeding(ReportSortSavingModel model);
    }
}
