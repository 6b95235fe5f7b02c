/*
 * Keeps local copies of server data in a key-value cache through CacheHelper, reads the cache
 * first and calls the API only on a miss. The data includes search entities, sire lists, reports,
 * graph setups, KPIs and premium-trial status. A timer started by StartListening repeatedly runs
 * GetSyncModel, which fetches the server's outbox, a Guid string per OutboxKey, and compares it
 * with the copy stored under "Outbox". Each handled key whose Guid differs triggers a refetch of
 * that data set and raises the matching event, and the new outbox is saved only when at least one
 * refresh task was started. The edit methods change the cached lists in place after a successful
 * server call and write them back only when an entry already exists.
 */
namespace Seldetro.Core.Services
{
    using Seldetro.Core.Helpers;
    using Seldetro.Core.Infra;
    using Seldetro.Core.Infra.ExtensionMethods;
    using Seldetro.Core.Interfaces;
    using Seldetro.Core.Interfaces.ApiServices;
    using Seldetro.Core.IProviders;
    using Seldetro.Core.Models.Chart.Enums;
    using Seldetro.Core.Models.Chart.Setup;
    using Seldetro.Core.Models.Events.MetaData;
    using Seldetro.Core.Models.Infra;
    using Seldetro.Core.Models.KPI;
    using Seldetro.Core.Models.Outbox;
    using Seldetro.Core.Models.Reports;
    using Seldetro.Core.Models.Responses;
    using Seldetro.Core.Models.Search;
    using Seldetro.Core.Models.System.BizModel;
    using MvvmCross;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    public class LocalCacheService : ILocalCacheService
    {
        /// <summary>
        /// Resolved once when the service is constructed, so every API call below goes through this
        /// one instance.
        /// </summary>
        private readonly IApiService _apiService =
            Mvx.IoCProvider.Resolve<IApiService>();

        private readonly ILoginService _loginService = AppServices.GetIocDependcy<ILoginService>();

        private readonly ILogService _logService = AppServices.GetIocDependcy<ILogService>();

        /// <summary>
        /// Read fresh on every access from the connectivity plugin; GetSyncModel checks it to skip
        /// polling while offline.
        /// </summary>
        public bool IsConnected => Plugin.Connectivity.CrossConnectivity.Current.IsConnected;

        /// <summary>
        /// Set only through SetOutboxModel; GetSyncModel compares against the cached "Outbox"
        /// entry, not this property.
        /// </summary>
        public OutboxWrapper OutBoxWrapper { get; private set; }

        public async Task SetOutboxModel(OutboxWrapper newOutBox)
        {
            // Updates the in-memory copy and persists it under "Outbox", the entry GetSyncModel
            // reads back as its baseline on the next run.
            OutBoxWrapper = newOutBox;
            await CacheHelper.InsertObject("Outbox", newOutBox);
        }

        /// <summary>
        /// Drives GetSyncModel and is replaced on each StartListening call.
        /// </summary>
        private CustomTimer _customTimer;

        public async Task StartListening()
        {
            // Loads the search list, from the cache or from the server on a miss, before polling
            // begins.
            await GetSearchEntities().ConfigureAwait(false);
            // Disposing the previous timer keeps a repeated StartListening from leaving two timers
            // polling at once.
            _customTimer?.Dispose();
            _customTimer = new CustomTimer();
            // Each tick starts GetSyncModel through SafeFireAndForget instead of awaiting it; the
            // final callback only writes a trace message.
            await _customTimer.StartAsync(o => GetSyncModel().SafeFireAndForget(), null, 10000, 5000, -1,
                e => Mvx.IoCProvider.Resolve<IDebugTraceProvider>().Info(@"Local cache Finish Timer", ""));
        }

        public void StopListening()
        {
            // The field keeps the disposed timer; StartListening disposes it again before
            // replacing it, which is harmless.
            _customTimer?.Dispose();
        }

        private Task GetSyncModel()
        {
            // Runs on the thread pool and catches every exception, so a failed poll is only logged
            // and the next tick tries again.
            return Task.Run(async () =>
            {
                try
                {
                    if (!IsConnected)
                        return;
                    var res = await _apiService.Setup.GetOutboxModel().ConfigureAwait(false);
                    // An error, an empty response or an empty poll list leaves the stored outbox
                    // untouched.
                    if (res.HasError || !res.HasData || res.Data.Polls == null || res.Data.Polls.IsNullOrEmpty()) return;
                    var tempPolls = new Dictionary<OutboxKey, string>();
                    // Flattens the poll list into one Guid per OutboxKey; repeated keys collapse
                    // into a single dictionary entry.
                    res.Data.Polls.ForEach(v => { tempPolls.AddOrUpdate(v.PollingKey, v.Guid); });
                    var outBoxModel = new OutboxWrapper() { Polls = tempPolls };
                    var oldOutBox = await CacheHelper.GetObject<OutboxWrapper>("Outbox").ConfigureAwait(false);
                    var forceBringData = false;
                    // With nothing stored yet, the new outbox serves as its own baseline, so every
                    // Guid matches and forceBringData is what makes each handled key refresh.
                    if (oldOutBox == null)
                    {
                        oldOutBox = outBoxModel;
                        forceBringData = true;
                    }
                    // Persisted only when a refresh task ran. Keys whose fetch failed were set to
                    // null in outBoxModel by HandleRequestOutbox, so the saved value differs from
                    // the server's Guid on the next poll and the fetch is retried.
                    if (await HandleOutboxChanges(outBoxModel, oldOutBox, forceBringData))
                        await SetOutboxModel(outBoxModel);
                }
                catch (Exception e)
                {
                    Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
                }
            });
        }

        /// <summary>
        /// Starts one refresh task per changed key and waits for them all. Returns true when any
        /// task was started, false when none were or an exception was thrown.
        /// </summary>
        private async Task<bool> HandleOutboxChanges(OutboxWrapper newBoxWrapper, OutboxWrapper oldBoxWrapper,
            bool forceBringData)
        {
            try
            {
                List<Task<IWebResult>> tasks = new List<Task<IWebResult>>();
                for (var i = 0; i < newBoxWrapper.Polls.Count; i++)
                {
                    var newOutbox = newBoxWrapper.Polls.ElementAt(i);
                    // A key missing from the old outbox yields the default pair, whose null Value
                    // differs from any non-null Guid, so newly added keys are refreshed.
                    KeyValuePair<OutboxKey, string> oldOutbox = oldBoxWrapper.Polls?.FirstOrDefault(p => p.Key == newOutbox.Key) ?? default(KeyValuePair<OutboxKey, string>);
                    if (forceBringData || newOutbox.Value != oldOutbox.Value)
                        switch (newOutbox.Key)
                        {
                            // Search and RfIdTags both reload the search entity list, so when both
                            // change in one poll the list is fetched twice.
                            case OutboxKey.Search:
                            case OutboxKey.RfIdTags:
                                var t = Task.Run(async () =>
                                {
                                    var res = await GetServerSearchEntities();
                                    return HandleRequestOutbox(newBoxWrapper, newOutbox, res, _searchEntitiesChanged);
                                });
                                tasks.Add(t);
                                break;
                            case OutboxKey.ReportsBrowse:
                                var t1 = Task.Run(async () =>
                                {
                                    var res = await GetAllServerReports();
                                    return HandleRequestOutbox(newBoxWrapper, newOutbox, res, _reportsChanged);
                                });
                                tasks.Add(t1);
                                break;
                            case OutboxKey.PremiumTrialStarts:
                                var premiumTrialTask = Task.Run(async () =>
                                {
                                    var res = await GetPremiumTrial();
                                    return HandleRequestOutbox(newBoxWrapper, newOutbox, res, _premiumTrialChanged);
                                });
                                tasks.Add(premiumTrialTask);
                                break;
                            // Nothing is fetched for LED activation; a made-up success result lets
                            // HandleRequestOutbox raise the event every time this key changes.
                            case OutboxKey.LedOperationActiviation:
                                var ledActivationTask = Task.Run(() =>
                                {
                                    var res = new WebResult<bool>() { HasError = false };
                                    return HandleRequestOutbox(newBoxWrapper, newOutbox, res, _ledOperationActivationChanged);
                                });
                                tasks.Add(ledActivationTask);
                                break;
                        }
                }
                // If any refresh throws, WhenAll rethrows here and the catch returns false, so the
                // outbox is not saved for that poll and every changed key is retried.
                await Task.WhenAll(tasks);
                return tasks.IsNotNullOrEmpty();
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
            }
            return false;
        }

        private IWebResult HandleRequestOutbox(OutboxWrapper newBoxWrapper, KeyValuePair<OutboxKey, string> newOutbox, IWebResult webResult, Action onSuccess)
        {
            // && binds tighter than ||, so failure means a null result or an error other than 404.
            // For example, an error with 500 clears the key, while an error with 404, or no error,
            // raises onSuccess.
            if (webResult == null || webResult.HasError && webResult.StatusCode != HttpStatusCode.NotFound)
            {
                // Clearing the Guid in the outbox about to be saved forces a mismatch, and a
                // retry, on the next poll.
                newBoxWrapper.Polls[newOutbox.Key] = null;
            }
            else
            {
                onSuccess?.Invoke();
            }
            return webResult;
        }

        public async Task<WebResult<CollectionResult<SearchEntity>>> GetSearchEntities()
        {
            var res = await CacheHelper.GetObject<WebResult<CollectionResult<SearchEntity>>>("SearchList").ConfigureAwait(false);
            // Falls back to the server when the cached entry or its result list is missing;
            // GetServerSearchEntities then refreshes the cache.
            if (res?.Data?.Result == null) res = await GetServerSearchEntities().ConfigureAwait(false);
            return res;
        }

        /// <summary>
        /// Maps the graph type to a cache key, then always asks the server; the key is used only to
        /// store the result, never to read it.
        /// </summary>
        public async Task<WebResult<T>> GetSetup<T>(GraphType graphType) where T : BaseSetupModel
        {
            string setup = null;
            switch (graphType)
            {
                case GraphType.ReproductionGraph:
                    setup = "RepoductionGraph";
                    break;
                case GraphType.FinishingHealthGraph:
                    setup = "FinishingHealthGraph";
                    break;
                case GraphType.HealthGraph:
                    setup = "HealthGraph";
                    break;
                case GraphType.ShiftMilkGraph:
                    setup = "ShiftMilkGraph";
                    break;
                case GraphType.RoutineHeatStress:
                    setup = "GroupHeatStressGraph";
                    break;
                case GraphType.FinishingGroupDailyHeatStressGraph:
                    setup = "FinishingGroupDailyHeatStressGraph";
                    break;
                case GraphType.DailyHeatStress:
                    setup = "GroupDailyHeatStressGraph";
                    break;
                case GraphType.BranchHeatStressGraph:
                    setup = "BranchHeatStressGraph";
                    break;
                // These routine graphs get no key and no log, so setup stays null.
                case GraphType.RoutineActivity:
                case GraphType.RoutineRumination:
                case GraphType.RoutineRuminationConsistency:
                    break;
                case GraphType.HealthGraph | GraphType.BranchHeatStressGraph:
                case GraphType.BranchConsistencyGraph:
                // Any other type is logged as missing a key and continues with a null key.
                default:
                    _logService.LogInfoAndBreak($"Missing setup key for Graph Type : {graphType}");
                    break;
            }

            return await GetServerSetup<T>(graphType, setup);
        }


        public async Task<WebResult<CollectionResult<SireModel>>> GetAllSireLists()
        {
            var res = await CacheHelper.GetObject<WebResult<CollectionResult<SireModel>>>("AllSireLists");
            // Unlike GetSearchEntities, only a null Data triggers the server call; a cached result
            // whose list is null is returned as is.
            if (res?.Data == null) res = await GetAllServerSireLists();
            return res;
        }


        public async Task<WebResult<List<ReportHeaderModel>>> GetAllReports()
        {
            // "AllReportsl" is the same key GetAllServerReports and SetReportIsFavorite use, so
            // all three must stay in step.
            var res = await CacheHelper.GetObject<WebResult<List<ReportHeaderModel>>>("AllReportsl");
            if (res?.Data == null) res = await GetAllServerReports();
            return res;
        }

        public async Task<WebResult<CollectionResult<SearchEntity>>> GetServerSearchEntities()
        {
            var res = await _apiService.Entity.GetSearchEntities();
            // Only successful responses are cached, so an error never replaces a stored copy; the
            // whole WebResult is stored, the shape GetSearchEntities reads back.
            if (!res.HasError) await CacheHelper.InsertObject("SearchList", res);
            return res;
        }

        private async Task<WebResult<PremiumTrialStatusModel>> GetPremiumTrial()
        {
            var res = await _apiService.Setup.GetPremiumTrial();
            // Unlike the other fetches, stores only the Data part, and only when there is data.
            if (!res.HasError && res.HasData) await CacheHelper.InsertObject("PremiumTrial", res.Data);
            return res;
        }

        private async Task<WebResult<T>> GetServerSetup<T>(GraphType graphType, string setupKey)
            where T : BaseSetupModel
        {
            var res = await _apiService.Cards.GetSetup<T>(graphType);
            // setupKey is null for the graph types GetSetup has no key for.
            if (!res.HasError) await CacheHelper.InsertObject(setupKey, res);
            return res;
        }

        private async Task<WebResult<CollectionResult<SireModel>>> GetAllServerSireLists()
        {
            var res = await _apiService.Sire.GetAllSireLists();
            if (!res.HasError) await CacheHelper.InsertObject("AllSireLists", res);
            return res;
        }
        public async Task<WebResult<List<ReportHeaderModel>>> GetAllServerReports()
        {
            var res = await _apiService.Dashboard.GetAllReports(false);
            if (!res.HasError) await CacheHelper.InsertObject("AllReportsl", res);
            return res;
        }

        public async Task<WebResult<List<KpiModel>>> GetAllServerKpis()
        {
            var res = await _apiService.Dashboard.GetAllKpi();
            // Cached under "AllKpis" on success; the result is returned either way.
            if (!res.HasError) await CacheHelper.InsertObject("AllKpis", res);
            return res;
        }

        /// <summary>
        /// Writes only when the key already holds a value, so edits refresh an existing entry but
        /// never create one; if nothing was cached, the edit stays in memory only.
        /// </summary>
        private async Task SetCacheItem<T>(string key, T cacheItem) where T : class
        {
            var res = await CacheHelper.GetObject<T>(key);
            if (res != null) await CacheHelper.InsertObject(key, cacheItem);
        }

        public async Task SetEntityName(int entityId, string entityName, bool refreshAll = true)
        {
            // Fires with the new name before, and regardless of, the cache update.
            _entityNameChanged?.Invoke(entityName);
            if (refreshAll)
            {
                // May call the server when the cache is empty; the matching entity is renamed in
                // the loaded list, which is then written back.
                var res = await GetSearchEntities();
                var item = res?.Data?.Result?.FirstOrDefault(e => e.EntityId == entityId);
                if (item != null)
                {
                    item.EntityName = new DynamicLocalizationModel(entityName, false);
                    await SetCacheItem("SearchList", res);
                }
            }
        }

        public async Task UpDateSire(WebResult<SireModel> res)
        {
            if (!res.HasError && res.HasData)
            {
                var allSireLists = await GetAllSireLists();
                // A sire not present in the list is ignored; otherwise it is replaced at the same
                // position.
                var index = allSireLists.Data.Result.FindIndex(s => s.Id == res.Data.Id);
                if (index < 0)
                    return;
                allSireLists.Data.Result[index] = res.Data;
                await SetCacheItem("AllSireLists", allSireLists);
            }
        }

        public async Task AddSire(WebResult<SireModel> res)
        {
            if (!res.HasError && res.HasData)
            {
                var allSireLists = await GetAllSireLists();
                // Adds only when the list exists and has no sire with the same Id, but writes back
                // and raises SireListChanged either way.
                if (allSireLists?.Data?.Result != null &&
                    allSireLists.Data.Result.FirstOrDefault(s => s.Id == res.Data.Id) == null)
                    allSireLists.Data.Result.Add(res.Data);
                await SetCacheItem("AllSireLists", allSireLists);
                // A screen that offers the sires (breeding) lists the new one at once.
                _sireListChanged?.Invoke();
            }
        }

        public async Task RemoveSire(WebResult<ErrorTypeModelResult> res, int sireId)
        {
            if (!res.HasError)
            {
                var allSireLists = await GetAllSireLists();
                // Removes the first sire with the given Id; nothing is written when none matches.
                var itemToRemove = allSireLists.Data.Result.FirstOrDefault(s => s.Id == sireId);
                if (itemToRemove != null)
                {
                    allSireLists.Data.Result.Remove(itemToRemove);
                    await SetCacheItem("AllSireLists", allSireLists);
                }
            }
        }

        public async Task SetReportIsFavorite(WebResult<ReportIsFavouriteResponse> res)
        {
            if (!res.SucessWithData)
                return;
            var reports = await GetAllReports();
            // Reports are matched by Key against ReportId, and only the IsFavorite flag changes.
            var reportToUpdate = reports.Data.FirstOrDefault(r => r.Key == res.Data.ReportId);
            if (reportToUpdate != null)
            {
                reportToUpdate.IsFavorite = res.Data.IsFavorite;
                await SetCacheItem("AllReportsl", reports);
            }
        }


        /// <summary>
        /// Each public event forwards add and remove to a private event that the class invokes
        /// itself, so subscribers cannot raise it.
        /// </summary>
        private event Action<string> _entityNameChanged;
        public event Action<string> EntityNameChanged
        {
            add => _entityNameChanged += value;
            remove => _entityNameChanged -= value;
        }

        /// <summary>
        /// Raised after a successful ReportsBrowse refresh in HandleOutboxChanges.
        /// </summary>
        private event Action _reportsChanged;
        public event Action ReportsChanged
        {
            add => _reportsChanged += value;
            remove => _reportsChanged -= value;
        }
        /// <summary>
        /// Raised after the search list is reloaded for a Search or RfIdTags change.
        /// </summary>
        private event Action _searchEntitiesChanged;
        public event Action SearchEntitiesChanged
        {
            add => _searchEntitiesChanged += value;
            remove => _searchEntitiesChanged -= value;
        }

        /// <summary>
        /// Raised by AddSire after it writes the list back.
        /// </summary>
        private event Action _sireListChanged;
        public event Action SireListChanged
        {
            add => _sireListChanged += value;
            remove => _sireListChanged -= value;
        }

        public object GetTempObject { get; set; }

        /// <summary>
        /// Raised after premium-trial status is fetched for a PremiumTrialStarts change.
        /// </summary>
        private event Action _premiumTrialChanged;
        public event Action PremiumTrialChanged
        {
            add => _premiumTrialChanged += value;
            remove => _premiumTrialChanged -= value;
        }

        /// <summary>
        /// Raised for each LedOperationActiviation change, with no data fetched.
        /// </summary>
        private event Action _ledOperationActivationChanged;
        public event Action LedOperationActivationChanged
        {
            add => _ledOperationActivationChanged += value;
            remove => _ledOperationActivationChanged -= value;
        }
        private event Action _favoriteKpiChanged;
        public event Action FavoriteKpiChanged
        {
            add => _favoriteKpiChanged += value;
            remove => _favoriteKpiChanged -= value;
        }
        private event Action _dashboardKpiChanged;
        public event Action DashboardKpiChanged
        {
            add => _dashboardKpiChanged += value;
            remove => _dashboardKpiChanged -= value;
        }
    }
}
