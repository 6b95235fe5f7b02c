/*
 * Calls the dashboard endpoints: marking a report as a favourite, and listing KPIs, reports and
 * maintenance alerts. Each list call passes "Result" as itemKey to GetAsync and returns its task
 * without awaiting it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Dashboard;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.KPI;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Settings;

namespace Seldetro.Core.Services.ApiServices
{
    public class DashboardApiService : IDashboardApiService
    {
        private readonly AttributeDettacher<IDashboardApiService> _dettacher;
        public DashboardApiService()
        {
            _dettacher = AttributeDettacher<IDashboardApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        /// <summary>
        /// The bool is wrapped in a ReportsIsFavoriteModel so that it travels as the PUT body, with
        /// reportId in the route.
        /// </summary>
        public Task<WebResult<ReportIsFavouriteResponse>> SetReportIsFavorite(int reportId, bool isFavorite) => ApiHelper.HttpServiceInstance.PutAsync<ReportsIsFavoriteModel, ReportIsFavouriteResponse>(_dettacher.GetApiData(nameof(SetReportIsFavorite), reportId), new ReportsIsFavoriteModel { isFavorite = isFavorite });

        public Task<WebResult<List<KpiModel>>> GetAllKpi() => ApiHelper.HttpServiceInstance.GetAsync<List<KpiModel>>(_dettacher.GetApiData(), itemKey: "Result");

        /// <summary>
        /// favoriteOnly is written out as lowercase "true" or "false" by hand, since bool.ToString
        /// would give "True" or "False". The value is sent under the key favoritesOnly.
        /// </summary>
        public Task<WebResult<List<ReportHeaderModel>>> GetAllReports(bool favoriteOnly) => ApiHelper.HttpServiceInstance.GetAsync<List<ReportHeaderModel>>(_dettacher.GetApiData(),new Dictionary<string, string>
        {
            ["favoritesOnly"] = favoriteOnly ? "true": "false",
        }, itemKey: "Result");

        public Task<WebResult<List<AlertModel>>> GetMaintenanceCall() => ApiHelper.HttpServiceInstance.GetAsync<List<AlertModel>>(_dettacher.GetApiData(), itemKey: "Result");
    }
}
