/*
 * Wraps the server's report and list endpoints: fetching breeding animal, culled and group lists,
 * fetching any report by id, fetching an expected calving graph, saving sort settings and chart
 * setup, and removing an animal from the culled list. The three list fetches and GetReport all
 * build their query from ApiHelper.GetReportQueryParameters(limit, filter, sort), and GetReport
 * then adds entries of its own. URLs come from _dettacher, keyed by each method's name. Ids such
 * as CowId, reportId, graphId or ReportUid are supplied as route values. Each WebResult from
 * ApiHelper.HttpServiceInstance is returned as is.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Infra;
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Requests;
using Seldetro.Core.Models.Responses;

namespace Seldetro.Core.Services.ApiServices
{
    public class ReportsAndListsApiService : IReportsAndListsApiService
    {
        /// <summary>
        /// 
        /// Current Api dettacher
        /// 
        /// </summary>
        private AttributeDettacher<IReportsAndListsApiService> _dettacher;

        public ReportsAndListsApiService()
        {
            // As in the other API services, the base URL is supplied as a lambda, so
            // LoginServiceInstance.BaseUrl is read at the time the dettacher calls it.
            _dettacher = AttributeDettacher<IReportsAndListsApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        /// <summary>
        /// 
        /// This method is used to remove animal from culled list
        /// 
        /// </summary>
        public async Task<WebResult<ErrorModelResult>> RemoveAnimalFromCulled(IsCulledRequests culledModel)
        {
            // CowId is read from culledModel before the request, so a null culledModel throws
            // NullReferenceException. The whole model is also sent as the PUT body, and both
            // trailing arguments are null rather than "Result".
            return await ApiHelper.HttpServiceInstance.PutAsync<IsCulledRequests, ErrorModelResult>(
                _dettacher.GetApiData(nameof(RemoveAnimalFromCulled), new object[] { culledModel.CowId }),
                culledModel, null, null);
        }

        /// <summary>
        /// 
        /// This method is used to Get Animal Breeding Reports
        /// 
        /// </summary>

        public async Task<WebResult<ReportResponseModel>> GetAnimalsBreeding(string filter, int limit, string sort)
        {
            // The caller passes filter first, but the arguments are reordered here into the
            // helper's (limit, filter, sort) order.
            return await ApiHelper.HttpServiceInstance.GetAsync<ReportResponseModel>(
                _dettacher.GetApiData(nameof(GetAnimalsBreeding)), ApiHelper.GetReportQueryParameters(limit, filter, sort));
        }

        public async Task<WebResult<ReportResponseModel>> GetCulledBreeding(string filter, int limit, string sort)
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<ReportResponseModel>(
                _dettacher.GetApiData(nameof(GetCulledBreeding)), ApiHelper.GetReportQueryParameters(limit, filter, sort));
        }

        /// <summary>
        /// This method takes limit first, unlike GetAnimalsBreeding and GetCulledBreeding, yet its
        /// helper call is identical, so callers must follow each signature's own order.
        /// </summary>
        public async Task<WebResult<ReportResponseModel>> GetGroupsBreeding(int limit, string filter, string sort)
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<ReportResponseModel>(
                _dettacher.GetApiData(nameof(GetGroupsBreeding)), ApiHelper.GetReportQueryParameters(limit, filter, sort)
            );
        }

        public async Task<WebResult<ReportResponseModel>> GetReport(int reportId, string filterColumnName, string filter, bool useDefaultFilter, int limit, string sort)
        {
            // Starts from the common report parameters and then always adds isRefresh=true.
            var additionalParams = ApiHelper.GetReportQueryParameters(limit, filter, sort);
            additionalParams.Add("isRefresh", "true");

            // Only null skips the column filter, and an empty string still adds both entries. For
            // example, filterColumnName "Status" adds filterColumnName=Status and filterValue=true
            // next to the limit, filter, sort and isRefresh entries.
            if (filterColumnName != null)
            {
                additionalParams.Add("filterColumnName", filterColumnName);
                // filterValue is always the fixed string "true"; the filter argument reaches the
                // query only through GetReportQueryParameters.
                additionalParams.Add("filterValue", "true");
            }

            // reportId goes into the route, while all filter and paging values travel in the query
            // dictionary.
            return await ApiHelper.HttpServiceInstance.GetAsync<ReportResponseModel>(
                _dettacher.GetApiData(nameof(GetReport), new object[] { reportId }), additionalParams
            );
        }

        public async Task<WebResult<GraphResultModel>> GetExpectedCalvingGraph(int graphId)
        {
            // graphId is sent as the only route value, with no query parameters.
            return await ApiHelper.HttpServiceInstance.GetAsync<GraphResultModel>(
                _dettacher.GetApiData(nameof(GetExpectedCalvingGraph), new object[] { graphId })
            );
        }

        /// <summary>
        /// Saves report sorting
        /// </summary>
        public async Task<WebResult<ReportSortSavingModel>> SaveReportSorting(ReportSortSavingModel model)
        {
            // The route value comes from model.ReportUid, so a null model throws before any
            // request. The same model is the PUT body, and the response is read back as
            // ReportSortSavingModel.
            return await ApiHelper.HttpServiceInstance.PutAsync<ReportSortSavingModel, ReportSortSavingModel>(
                _dettacher.GetApiData(nameof(SaveReportSorting), new object[] { model.ReportUid }),
                model, null, "Result"
            );
        }

        public async Task<WebResult<ReportSortSavingModel>> SaveReportSortingAnimalListBreeding(ReportSortSavingModel model)
        {
            // Unlike SaveReportSorting, the three breeding list variants put no id in the URL;
            // each list is reached only through its own route key.
            return await ApiHelper.HttpServiceInstance.PutAsync<ReportSortSavingModel, ReportSortSavingModel>(
                _dettacher.GetApiData(nameof(SaveReportSortingAnimalListBreeding)),
                model, null, "Result");
        }
        public async Task<WebResult<ReportSortSavingModel>> SaveReportSortingCulledListBreeding(ReportSortSavingModel model)
        {
            return await ApiHelper.HttpServiceInstance.PutAsync<ReportSortSavingModel, ReportSortSavingModel>(
                _dettacher.GetApiData(nameof(SaveReportSortingCulledListBreeding)),
                model, null, "Result");
        }
        public async Task<WebResult<ReportSortSavingModel>> SaveReportSortingGroupListBreeding(ReportSortSavingModel model)
        {
            return await ApiHelper.HttpServiceInstance.PutAsync<ReportSortSavingModel, ReportSortSavingModel>(
                _dettacher.GetApiData(nameof(SaveReportSortingGroupListBreeding)),
                model, null, "Result");
        }

        public async Task<WebResult<EmpyWebResult>> SaveExpectedCalvingChartSetup(Models.Chart.ExpectedCalving.ExpectedCalvingSetup model)
        {
            // ExpectedCalvingSetup is written partly qualified because its namespace is not
            // imported in this file. Models resolves to Seldetro.Core.Models through the enclosing
            // namespace.
            return await ApiHelper.HttpServiceInstance.PutAsync<Models.Chart.ExpectedCalving.ExpectedCalvingSetup, EmpyWebResult>(
                _dettacher.GetApiData(nameof(SaveExpectedCalvingChartSetup)),
                model, null, "Result");
        }
    }
}
