/*
 * Declares the dashboard calls: toggling a report's favourite flag and listing KPI models and
 * report headers, each returned inside a WebResult.
 */
namespace Seldetro.Core.Interfaces.ApiServices
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Seldetro.Core.Attributes;
    using Seldetro.Core.Enums;
    using Seldetro.Core.Models.Infra;
    using Seldetro.Core.Models.KPI;
    using Seldetro.Core.Models.Reports;

    public interface IDashboardApiService
    {
        /// <summary>
        /// Unlike the two listing calls, this attribute passes only the API group and verb.
        /// </summary>
        [ApiHomePage(HomePageApi.ReportSetIsFavorite, RequestMethod.Put)]
        Task<WebResult<ReportIsFavouriteResponse>> SetReportIsFavorite(int reportId, bool isFavorite);

        [ApiHomePage(HomePageApi.Dashboard, RequestMethod.Get, true, true, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<List<KpiModel>>> GetAllKpi();

        /// <summary>
        /// The listing call uses the LimitedLog special logging type, the same as GetAllKpi.
        /// </summary>
        [ApiHomePage(HomePageApi.Reports, RequestMethod.Get, true, true, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<List<ReportHeaderModel>>> GetAllReports(bool favoriteOnly);
    }
}
