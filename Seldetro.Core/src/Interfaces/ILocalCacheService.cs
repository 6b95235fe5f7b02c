/*
 * Sits between callers and server data for search entities, graph setups, sire lists, KPIs and
 * reports, returning WebResult wrappers as the API services do. The sire and favourite methods
 * take a WebResult from an API call, so the cache is updated from server responses. Change events
 * such as SireListChanged and ReportsChanged signal listeners, and listening is started and
 * stopped explicitly.
 */
namespace Seldetro.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Seldetro.Core.Models.Chart.Enums;
    using Seldetro.Core.Models.Chart.Setup;
    using Seldetro.Core.Models.Events.MetaData;
    using Seldetro.Core.Models.Infra;
    using Seldetro.Core.Models.KPI;
    using Seldetro.Core.Models.Outbox;
    using Seldetro.Core.Models.Reports;
    using Seldetro.Core.Models.Responses;
    using Seldetro.Core.Models.Search;

    public interface ILocalCacheService
    {
        event Action<string> EntityNameChanged;

        event Action ReportsChanged;

        event Action SearchEntitiesChanged;

        event Action SireListChanged;

        event Action PremiumTrialChanged;

        event Action LedOperationActivationChanged;

        event Action FavoriteKpiChanged;

        event Action DashboardKpiChanged;

        Task StartListening();

        void StopListening();

        Task SetOutboxModel(OutboxWrapper syncWrapper);

        /// <summary>
        /// This is an untyped slot read and written by callers; nothing here constrains what is
        /// stored.
        /// </summary>
        object GetTempObject { get; set; }

        Task<WebResult<CollectionResult<SearchEntity>>> GetSearchEntities();

        Task<WebResult<CollectionResult<SearchEntity>>> GetServerSearchEntities();

        Task<WebResult<T>> GetSetup<T>(GraphType graphType)
            where T : BaseSetupModel;

        Task<WebResult<CollectionResult<SireModel>>> GetAllSireLists();

        Task<WebResult<List<KpiModel>>> GetAllServerKpis();

        Task<WebResult<List<ReportHeaderModel>>> GetAllReports();

        Task SetEntityName(int entityId, string entityName, bool refreshAll = true);

        Task UpDateSire(WebResult<SireModel> res);

        Task AddSire(WebResult<SireModel> res);

        /// <summary>
        /// Removal takes the server result together with the sire id, because the
        /// ErrorTypeModelResult payload is not a SireModel.
        /// </summary>
        Task RemoveSire(WebResult<ErrorTypeModelResult> res, int sireId);

        Task SetReportIsFavorite(WebResult<ReportIsFavouriteResponse> res);
    }
}
