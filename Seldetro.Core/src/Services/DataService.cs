/*
 * Serves as one front end for the app's farm data. Each method forwards to the matching area of
 * the injected API service (cow card, groups, LED, sorting, terminal and so on), answers from the
 * local cache, or combines the two. Almost every call is wrapped in Task.Run, so the request
 * starts on a thread-pool thread, and ConfigureAwait(false) keeps most continuations off the
 * caller's context. Setup, search entities, sires, reports and KPIs are read from the local cache.
 * The sire writes and the favourite-report toggle push server results back into that cache so
 * later reads stay in step. The LED report list and premium trial status are stored through
 * CacheHelper under fixed string keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Chart.ShiftMilk;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using System.Threading.Tasks;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Compatibility;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Details;
using Seldetro.Core.Models.DataSharing;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Group.Breeding;
using Seldetro.Core.Models.GroupEvents;
using Seldetro.Core.Models.GroupEvents.Wrappers;
using Seldetro.Core.Models.KPI;
using Seldetro.Core.Models.LedLightning;
using Seldetro.Core.Models.LedLightning.API;
using Seldetro.Core.Models.Led;
using Seldetro.Core.Models.Notes;
using Seldetro.Core.Models.Outbox;
using Seldetro.Core.Models.Parlors;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.Requests;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.Models.System.About;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Models.System.Login;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using Seldetro.Core.Models.Terminal.MilkingPoint;
using Seldetro.Core.Models.Timeline;
using Seldetro.Core.Models.WorkingList.ApiModels;
using MvvmCross;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.DataFetcher;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Terminal.AllMilkingPoints;
using Seldetro.Core.Models.WorkingList;

namespace Seldetro.Core.Services
{
    /// <summary>
    /// One instance satisfies every listed per-area interface, so whichever interface a consumer
    /// resolves, the same forwarding and caching rules below apply. Most members are virtual and
    /// can be overridden one by one. The non-virtual ones, such as the routine note, sort-saving
    /// and token calls, cannot be.
    /// </summary>
    public class DataService : IDataService, ICardsApiService, ICowCardApiService, IDashboardApiService, IEntityApiService, IGroupCardApiService,
        IGroupRoutineApiService, ILedOperationApiService, IReportsAndListsApiService, ISetupApiService, ISireApiService, ISortingApiService,
        IWorkingListApiService, ITerminalApiService, IDataFetcherService
    {
        /// <summary>
        /// Resolved from the MvvmCross container when the instance is built, so IApiService must be
        /// registered before this service is constructed. Every server call in the class goes
        /// through the area properties of this one object, such as Cards, CowCard, Sorting and
        /// Terminal.
        /// </summary>
        private readonly IApiService _apiService = Mvx.IoCProvider.Resolve<IApiService>();
        /// <summary>
        /// Shared by the cache-backed reads (setup, KPIs, reports, search entities, sires) and by
        /// the writes that update it (favourite reports, sires). It must also be registered in the
        /// container before construction.
        /// </summary>
        private readonly ILocalCacheService _localCache = Mvx.IoCProvider.Resolve<ILocalCacheService>();

        /// <summary>
        /// Reads only from the local cache and never calls the server, so the value returned is
        /// whatever the cache holds for this graph type.
        /// </summary>
        public virtual Task<WebResult<T>> GetSetup<T>(GraphType graphType) where T : BaseSetupModel => Task.Run(async () => await _localCache.GetSetup<T>(graphType).ConfigureAwait(false));

        /// <summary>
        /// Sends the new setup straight to the server and leaves the local cache as it is. GetSetup
        /// for the same graph type keeps returning the cached copy unless something else replaces
        /// it.
        /// </summary>
        public virtual Task<WebResult<SetupResultModel>> SetSetup(GraphType graphType, BaseSetupModel setupModel) => Task.Run(async () => await _apiService.Cards.SetSetup(graphType, setupModel).ConfigureAwait(false));

        /// <summary>
        /// Resets on the server and returns the default setup typed as T. The caller must pick a T
        /// that matches the graphType, because nothing here checks the pairing.
        /// </summary>
        public virtual Task<WebResult<T>> ResetSetup<T>(GraphType graphType) where T : BaseSetupModel => Task.Run(async () => await _apiService.Cards.ResetSetup<T>(graphType).ConfigureAwait(false));

        /// <summary>
        /// Same reset as ResetSetup, but for callers that don't know the concrete setup type; the
        /// payload stays an untyped object.
        /// </summary>
        public virtual Task<WebResult<object>> ResetSetupAsObject(GraphType graphType) => Task.Run(async () => await _apiService.Cards.ResetSetupAsObject(graphType).ConfigureAwait(false));

        /// <summary>
        /// Plain pass-through of the cow id. Like the other cow card calls, it returns the server's
        /// WebResult as it comes, with no caching.
        /// </summary>
        public virtual Task<WebResult<CowEventsResult>> GetCowEvents(int cowId) => Task.Run(async () => await _apiService.CowCard.GetCowEvents(cowId).ConfigureAwait(false));
        public virtual Task<WebResult<TimelineBreedingResult>> GetAnimalTimelineBreeding(int animalId) => Task.Run(async () => await _apiService.CowCard.GetAnimalTimelineBreeding(animalId).ConfigureAwait(false));

        /// <summary>
        /// The list of events the server offers for this cow is fetched fresh on every call and is
        /// not cached.
        /// </summary>
        public virtual Task<WebResult<CollectionResult<AvailableEventsModel>>> GetAvailableEvents(int cowId) => Task.Run(async () => await _apiService.CowCard.GetAvailableEvents(cowId).ConfigureAwait(false));

        /// <summary>
        /// Creation takes only the event model, so the cow it belongs to has to be carried inside
        /// cowEvent itself.
        /// </summary>
        public virtual Task<WebResult<CreateCowEventResult>> CreateEvent(BaseEventModel cowEvent) => Task.Run(async () => await _apiService.CowCard.CreateEvent(cowEvent).ConfigureAwait(false));

        /// <summary>
        /// Unlike CreateEvent, editing names both the cow and the event id explicitly, alongside
        /// the updated model.
        /// </summary>
        public virtual Task<WebResult<CreateCowEventResult>> EditEvent(int cowId, int eventId, BaseEventModel cowEvent) => Task.Run(async() => await _apiService.CowCard.EditEvent(cowId, eventId, cowEvent).ConfigureAwait(false));

        /// <summary>
        /// Removal needs both ids. The EmpyWebResult payload carries no data, so callers can only
        /// inspect the success and error state.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> RemoveEvent(int cowId, int eventId) => Task.Run(async () => await _apiService.CowCard.RemoveEvent(cowId, eventId).ConfigureAwait(false));

        /// <summary>
        /// Stopping sends the whole event model back, and the server's updated version of the event
        /// is returned.
        /// </summary>
        public virtual Task<WebResult<BaseEventModel>> StopEvent(BaseEventModel cowEvent) => Task.Run(async () => await _apiService.CowCard.StopEvent(cowEvent).ConfigureAwait(false));

        /// <summary>
        /// The caller chooses T to match the metadata shape of eventType; this layer passes the
        /// type through without checking it against the string.
        /// </summary>
        public virtual Task<WebResult<T>> GetEventMetaData<T>(int cowId, string eventType) => Task.Run(async () => await _apiService.CowCard.GetEventMetaData<T>(cowId, eventType).ConfigureAwait(false));
        /// <summary>
        /// Pass-through keyed by entityId, returning the animal's info model.
        /// </summary>
        public virtual Task<WebResult<AnimalInfoModel>> GetAnimalInfo(int entityId) => Task.Run(async () => await _apiService.CowCard.GetAnimalInfo(entityId).ConfigureAwait(false));

        /// <summary>
        /// Full details of one cow. Editing them goes through EditCowDetails or EditAnimalDetails
        /// below.
        /// </summary>
        public virtual Task<WebResult<AnimalDetailsResult>> GetAnimalDetails(int cowId) => Task.Run(async () => await _apiService.CowCard.GetAnimalDetails(cowId).ConfigureAwait(false));

        public virtual Task<WebResult<AnimalInfoMetaDataModel>> GetAnimalDetailsMetaData(int cowId) => Task.Run(async () => await _apiService.CowCard.GetAnimalDetailsMetaData(cowId));

        /// <summary>
        /// Returns the edited cow details as the server sends them back, so the caller can refresh
        /// from the response instead of refetching.
        /// </summary>
        public virtual Task<WebResult<CowDetailsModel>> EditCowDetails(int cowId, CowDetailsModel cowDetails) => Task.Run(async () => await _apiService.CowCard.EditCowDetails(cowId, cowDetails).ConfigureAwait(false));

        /// <summary>
        /// Uses a request model distinct from CowDetailsModel and returns no payload, only the
        /// success or error state.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> EditAnimalDetails(int animalId, AnimalDetailsRequest details) => Task.Run(async () => await _apiService.CowCard.EditAnimalDetails(animalId, details).ConfigureAwait(false));

        /// <summary>
        /// Cow-wide metadata with no id argument. It is fetched fresh on every call.
        /// </summary>
        public virtual Task<WebResult<CowsMetadata>> GetCowMetaData() => Task.Run(async () => await _apiService.CowCard.GetCowMetaData().ConfigureAwait(false));

        /// <summary>
        /// Male counterpart of GetCowMetaData, also fetched on every call.
        /// </summary>
        public virtual Task<WebResult<MalesMetadata>> GetMalesMetaData() => Task.Run(async () => await _apiService.CowCard.GetMalesMetaData().ConfigureAwait(false));

        /// <summary>
        /// The resolution defaults to "Hour". The optional series, events and days filters stay
        /// null when omitted and are passed on as null, so the API layer decides what an absent
        /// filter means.
        /// </summary>
        public virtual Task<WebResult<CowGraphResultModel>> GetCowGraphData(int cowId, int graphId, string resolution = "Hour", string series = null, string events = null, string days = null) =>
            Task.Run(async () => await _apiService.CowCard.GetCowGraphData(cowId, graphId, resolution, series, events, days).ConfigureAwait(false));

        /// <summary>
        /// Shift-milk variant of the cow graph. It takes only resolution, defaulting to "Hour", and
        /// days.
        /// </summary>
        public virtual Task<WebResult<ShiftMilkGraphResultModel>> GetCowShiftMilkGraphData(int cowId, string resolution = "Hour", string days = null) => Task.Run(async () => await _apiService.CowCard.GetCowShiftMilkGraphData(cowId, resolution, days).ConfigureAwait(false));

        /// <summary>
        /// Toggles a report's favourite flag on the server, then mirrors the server's answer into
        /// the local cache that GetAllReports reads.
        /// </summary>
        public virtual Task<WebResult<ReportIsFavouriteResponse>> SetReportIsFavorite(int reportId, bool isFavorite) => Task.Run(async () =>
        {
            // Starts as null so that, if the server call itself throws, the catch path returns
            // null rather than a result.
            WebResult<ReportIsFavouriteResponse> result = null;

            try
            {
                result = await _apiService.Dashboard.SetReportIsFavorite(reportId, isFavorite).ConfigureAwait(false);

                // The cache is updated only when the server reports success with data. A failed
                // toggle leaves the cached favourite state unchanged, so
                // GetAllReports(favoriteOnly: true) still shows the old flag.
                if (result.SucessWithData)
                {
                    await _localCache.SetReportIsFavorite(result).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                // The log service is resolved only when something fails. Any exception, from the
                // server call or the cache write, is logged and swallowed instead of faulting the
                // returned task.
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
            }
            // Returns null if the server call threw. If only the cache write threw, it returns the
            // server's result.
            return result;
        });

        /// <summary>
        /// Cache-first read: the server is asked for KPIs only when the local cache has none.
        /// </summary>
        public virtual Task<WebResult<List<KpiModel>>> GetAllKpi() => Task.Run(async () =>
        {
            WebResult<List<KpiModel>> localResult = await _localCache.GetAllServerKpis().ConfigureAwait(false);
            // If localResult is null, the comparison is null == true, which is false, so a missing
            // cache result falls through to the server just like empty data does.
            if (localResult?.Data.IsNotNullOrEmpty() == true)
                return localResult;
            // The server's answer is returned without being written back to the cache here, so
            // each call made while the cache is empty goes to the server again.
            return await _apiService.Dashboard.GetAllKpi().ConfigureAwait(false);
        });

        /// <summary>
        /// Answered only from the local cache, with no server fallback. If the cache returns null,
        /// the caller gets null.
        /// </summary>
        public virtual Task<WebResult<List<ReportHeaderModel>>> GetAllReports(bool favoriteOnly) => Task.Run(async () =>
        {
            WebResult<List<ReportHeaderModel>> result = await _localCache.GetAllReports().ConfigureAwait(false);
            // Filtering runs only when there is something to filter. An empty or null data list is
            // returned untouched.
            if (result != null && result.Data.IsNotNullOrEmpty())
            {
                // Drops reports whose category is Null and, when favoriteOnly is set,
                // non-favourites. Take A (Null category, favourite), B (category set, favourite)
                // and C (category set, not favourite): favoriteOnly=true gives [B], and false
                // gives [B, C].
                result.Data = result.Data.Where(r => r.Category != ReportCategory.Null && (!favoriteOnly || r.IsFavorite)).ToList();
            }
            return result;
        });

        /// <summary>
        /// Answered from the local cache. GetGroups below asks the server for the same kind of list
        /// instead.
        /// </summary>
        public virtual Task<WebResult<CollectionResult<SearchEntity>>> GetSearchEntities() => Task.Run(async () => await _localCache.GetSearchEntities().ConfigureAwait(false));

        /// <summary>
        /// Creates a female animal. Any validation errors come back in the ErrorModelResult
        /// payload, not as an exception.
        /// </summary>
        public virtual Task<WebResult<ErrorModelResult>> AddFemale(NewFemaleModel cowModel) => Task.Run(async () => await _apiService.Entity.AddFemale(cowModel).ConfigureAwait(false));
        /// <summary>
        /// Male counterpart of AddFemale, with the same error-result shape.
        /// </summary>
        public virtual Task<WebResult<ErrorModelResult>> AddMale(NewMaleModel cowModel) => Task.Run(async () => await _apiService.Entity.AddMale(cowModel).ConfigureAwait(false));

        /// <summary>
        /// Edit and create both send and return GroupEditBreedingModel, so callers can read the
        /// saved group back from the response.
        /// </summary>
        public virtual Task<WebResult<GroupEditBreedingModel>> EditGroupBreeding(GroupEditBreedingModel groupDetails) => Task.Run(async () => await _apiService.Entity.EditGroupBreeding(groupDetails).ConfigureAwait(false));

        /// <summary>
        /// Creation passes the whole model. Any group id it gets comes from the server's returned
        /// model.
        /// </summary>
        public virtual Task<WebResult<GroupEditBreedingModel>> CreateGroupBreeding(GroupEditBreedingModel groupModel) => Task.Run(async () => await _apiService.Entity.CreateGroupBreeding(groupModel).ConfigureAwait(false));

        /// <summary>
        /// Removal reports its outcome through ErrorModelResult rather than an empty result.
        /// </summary>
        public virtual Task<WebResult<ErrorModelResult>> RemoveGroup(int entityId) => Task.Run(async () => await _apiService.Entity.RemoveGroup(entityId).ConfigureAwait(false));

        //Groups
        public Task<WebResult<ReportResponseModel>> GetAllGroupAnimalsBreeding(int entityId, string filter, int limit, string sort) =>
            Task.Run(async () => await _apiService.GroupCard.GetAllGroupAnimalsBreeding(entityId, filter, limit, sort).ConfigureAwait(false));
        /// <summary>
        /// Unlike GetCowGraphData, the resolution here defaults to null, not "Hour".
        /// filterHealthAndDim defaults to false.
        /// </summary>
        public virtual Task<WebResult<GroupGraphResultModel>> GetGroupGraphDataBreeding(int cowId, int graphId, string resolution = null, string series = null, string events = null, bool filterHealthAndDim = false) =>
            Task.Run(async () => await _apiService.GroupCard.GetGroupGraphDataBreeding(cowId, graphId, resolution, series, events, filterHealthAndDim).ConfigureAwait(false));

        /// <summary>
        /// Pass-through of the entity id to the group card info call.
        /// </summary>
        public virtual Task<WebResult<GroupInfoModel>> GetGroupInfo(int entityId) => Task.Run(async () => await _apiService.GroupCard.GetGroupInfo(entityId).ConfigureAwait(false));

        /// <summary>
        /// withAvg is passed on unchanged to the server request.
        /// </summary>
        public virtual Task<WebResult<GroupCardBreedingModel>> GetGroupDetailsBreeding(int groupId, bool withAvg) => Task.Run(async () => await _apiService.GroupCard.GetGroupDetailsBreeding(groupId, withAvg).ConfigureAwait(false));

        /// <summary>
        /// Group breeding metadata with no arguments, fetched fresh on every call.
        /// </summary>
        public virtual Task<WebResult<GroupsBreedingMetaDataModel>> GetGroupBreedingMetaData() => Task.Run(async () => await _apiService.GroupCard.GetGroupBreedingMetaData().ConfigureAwait(false));

        /// <summary>
        /// Routine notes list, fetched from the server on every call.
        /// </summary>
        public virtual Task<WebResult<CollectionResult<GroupRoutineNoteModel>>> GetNotesList() => Task.Run(async () => await _apiService.GroupRoutine.GetNotesList().ConfigureAwait(false));

        /// <summary>
        /// Issues the same request as GetNotesList by delegating to it, so an override of
        /// GetNotesList in a subclass also changes this method.
        /// </summary>
        public virtual Task<WebResult<CollectionResult<GroupRoutineNoteModel>>> GetGroupRoutineNotes() => GetNotesList();

        /// <summary>
        /// Asks the server for the farm's search entities and keeps only the groups.
        /// </summary>
        public virtual Task<WebResult<CollectionResult<SearchEntity>>> GetGroups() => Task.Run(async () =>
        {
            // Goes to the server, not to the local cache that GetSearchEntities reads.
            var res = await _apiService.Entity.GetSearchEntities().ConfigureAwait(false);
            // Failed results, and results without a list, are returned as received, without
            // filtering.
            if (res.SucessWithData && res.Data.Result != null)
            {
                // Keeps only entries whose EntityType is Group. From a list of two cows and one
                // group, only the group remains.
                res.Data.Result = res.Data.Result.Where(e => e.EntityType == EntityTypes.Group).ToList();
            }
            return res;
        });

        /// <summary>
        /// Metadata for building routine notes, fetched fresh each time.
        /// </summary>
        public virtual Task<WebResult<GroupRoutineNoteMetadata>> GetGroupRoutineNoteMetaData() => Task.Run(async () => await _apiService.GroupRoutine.GetGroupRoutineNoteMetaData().ConfigureAwait(false));

        /// <summary>
        /// Saves an existing note and returns the note as stored by the server.
        /// </summary>
        public Task<WebResult<GroupRoutineNoteModel>> SaveGroupRoutineNote(GroupRoutineNoteModel noteModel) => Task.Run(async () => await _apiService.GroupRoutine.SaveGroupRoutineNote(noteModel).ConfigureAwait(false));

        /// <summary>
        /// Deletes by note id; only the success state is meaningful.
        /// </summary>
        public Task<WebResult<EmpyWebResult>> RemoveGroupRoutineNote(int noteId) => Task.Run(async () => await _apiService.GroupRoutine.RemoveGroupRoutineNote(noteId).ConfigureAwait(false));

        /// <summary>
        /// Creation returns the server's copy of the note, including whatever id the server
        /// assigns.
        /// </summary>
        public Task<WebResult<GroupRoutineNoteModel>> CreateGroupRoutineNote(GroupRoutineNoteModel noteModel) => Task.Run(async () => await _apiService.GroupRoutine.CreateGroupRoutineNote(noteModel).ConfigureAwait(false));

        /// <summary>
        /// Breeding routine events, listed fresh from the server on each call.
        /// </summary>
        public virtual Task<WebResult<CollectionResult<GroupRoutineEvent>>> GetGroupRoutineEventsBreeding() => Task.Run(async () => await _apiService.GroupRoutine.GetGroupRoutineEventsBreeding().ConfigureAwait(false));

        /// <summary>
        /// Metadata that describes the routine event options, fetched without caching.
        /// </summary>
        public virtual Task<WebResult<GroupRoutineEventsMetadata>> GetGroupRoutineEventsMetadataBreeding() => Task.Run(async () => await _apiService.GroupRoutine.GetGroupRoutineEventsMetadataBreeding().ConfigureAwait(false));

        /// <summary>
        /// Create, edit and delete of routine events all report through SingleErrorResultModel, a
        /// single error rather than a list.
        /// </summary>
        public virtual Task<WebResult<SingleErrorResultModel>> CreateGroupRoutineEventBreeding(ModifyGroupRoutineEvent routineEvent) => Task.Run(async () => await _apiService.GroupRoutine.CreateGroupRoutineEventBreeding(routineEvent).ConfigureAwait(false));

        /// <summary>
        /// Edit identifies the event by id separately from the modified payload.
        /// </summary>
        public virtual Task<WebResult<SingleErrorResultModel>> EditGroupRoutineEventBreeding(int groupRoutineEventId, ModifyGroupRoutineEvent routineEvent) => Task.Run(async () => await _apiService.GroupRoutine.EditGroupRoutineEventBreeding(groupRoutineEventId, routineEvent).ConfigureAwait(false));

        /// <summary>
        /// Delete needs only the routine event id.
        /// </summary>
        public virtual Task<WebResult<SingleErrorResultModel>> DeleteGroupRoutineEventBreeding(int groupRoutineEventId) => Task.Run(async () => await _apiService.GroupRoutine.DeleteGroupRoutineEventBreeding(groupRoutineEventId).ConfigureAwait(false));

        //LED
        public Task<WebResult<ErrorModelResult>> TurnOnLed(TurnOnLedModel turnOnLedModel) => Task.Run(async () => await _apiService.LedOperation.TurnOnLed(turnOnLedModel).ConfigureAwait(false));

        /// <summary>
        /// Turning LEDs on and off go to separate endpoints, each with its own model type.
        /// </summary>
        public Task<WebResult<ErrorModelResult>> TurnOffLed(TurnOffLedModel turnOffLedModel) => Task.Run(async () => await _apiService.LedOperation.TurnOffLed(turnOffLedModel).ConfigureAwait(false));

        /// <summary>
        /// Sets the global LED switch. GetGlobalLedOperationStatus reads it back with the same
        /// model type.
        /// </summary>
        public virtual Task<WebResult<ErrorModelResult>> SetGlobalLedOperationStatus(LedOperationActivationModel model) => Task.Run(async () => await _apiService.LedOperation.SetGlobalLedOperationStatus(model).ConfigureAwait(false));

        /// <summary>
        /// Reads the global LED switch state from the server, without caching.
        /// </summary>
        public virtual Task<WebResult<LedOperationActivationModel>> GetGlobalLedOperationStatus() => Task.Run(async () => await _apiService.LedOperation.GetGlobalLedOperationStatus().ConfigureAwait(false));

        /// <summary>
        /// LED tasks are fetched fresh each call; only the report list below is cached.
        /// </summary>
        public virtual Task<WebResult<LedWorkingListResult>> GetLedTasks() => Task.Run(async () => await _apiService.LedOperation.GetLedTasks().ConfigureAwait(false));
        
        /// <summary>
        /// Memory-cached read: the server is asked for the LED report list only when no usable
        /// cached copy exists.
        /// </summary>
        public virtual Task<WebResult<ReportListModel>> GetLedReportList() => Task.Run(async () =>
        {
            // Looks up the whole WebResult stored under the "LedReportList" key in memory.
            var res = await CacheHelper.GetObject<WebResult<ReportListModel>>("LedReportList", null, CacheType.Memory, false, null);
            // A cached entry is reused only if it reports success with data. A missing entry, or a
            // cached failure, triggers a fresh request.
            if (res == null || !res.SucessWithData)
            {
                res = await _apiService.LedOperation.GetLedReportList();
                // Only error-free results that carry data are stored, so a failed request is never
                // cached and the next call tries the server again.
                if (!res.HasError && res.HasData)
                    await CacheHelper.InsertObject("LedReportList", res, CacheType.Memory, false);
            }

            // Returns either the cached or the freshly fetched result. A failed fresh result is
            // still returned to the caller.
            return res;

        });
        
        /// <summary>
        /// The LED lightning report is not cached, unlike the report list above.
        /// </summary>
        public virtual Task<WebResult<LedReportApiModel>> GetLedLightningReport() => Task.Run(async () => await _apiService.LedOperation.GetLedLightningReport().ConfigureAwait(false));

        /// <summary>
        /// Create and edit both send and return the full LED task model.
        /// </summary>
        public virtual Task<WebResult<LedWorkingListApiModel>> CreateNewLedTask(LedWorkingListApiModel workingList) => Task.Run(async () => await _apiService.LedOperation.CreateNewLedTask(workingList).ConfigureAwait(false));

        /// <summary>
        /// Edit takes the same model as create, so the task's identity must travel inside the
        /// model.
        /// </summary>
        public virtual Task<WebResult<LedWorkingListApiModel>> EditLedTask(LedWorkingListApiModel workingList) => Task.Run(async () => await _apiService.LedOperation.EditLedTask(workingList).ConfigureAwait(false));

        /// <summary>
        /// Toggles enablement by task id, with the new state carried in the model.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> ToggleLedTaskEnabled(int ledTaskId, LedTaskEnabledModel model) => Task.Run(async () => await _apiService.LedOperation.ToggleLedTaskEnabled(ledTaskId, model).ConfigureAwait(false));

        /// <summary>
        /// Deletes by task id, with an empty result payload.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> DeleteLedTask(int ledTaskId) => Task.Run(async () => await _apiService.LedOperation.DeleteLedTask(ledTaskId).ConfigureAwait(false));

        //Reports & Lists
        public virtual Task<WebResult<ErrorModelResult>> RemoveAnimalFromCulled(IsCulledRequests culledModel) => Task.Run(async () => await _apiService.ReportsAndLists.RemoveAnimalFromCulled(culledModel).ConfigureAwait(false));
        /// <summary>
        /// Argument order is filter, limit, sortText, matching GetCulledBreeding but not
        /// GetGroupsBreeding.
        /// </summary>
        public virtual Task<WebResult<ReportResponseModel>> GetAnimalsBreeding(string filter, int limit, string sortText) => Task.Run(async () => await _apiService.ReportsAndLists.GetAnimalsBreeding(filter, limit, sortText).ConfigureAwait(false));

        /// <summary>
        /// Culled-animal list, with the same argument order as GetAnimalsBreeding.
        /// </summary>
        public virtual Task<WebResult<ReportResponseModel>> GetCulledBreeding(string filter, int limit, string sortText) => Task.Run(async () => await _apiService.ReportsAndLists.GetCulledBreeding(filter, limit, sortText).ConfigureAwait(false));

        /// <summary>
        /// Here limit comes before filter, so positional callers must follow this order and not the
        /// one used by the animal lists.
        /// </summary>
        public virtual Task<WebResult<ReportResponseModel>> GetGroupsBreeding(int limit, string filter, string sortText) => Task.Run(async () => await _apiService.ReportsAndLists.GetGroupsBreeding(limit, filter, sortText).ConfigureAwait(false));

        /// <summary>
        /// Generic report fetch. The filter column, filter text, default-filter flag, limit and
        /// sort are all passed through as given.
        /// </summary>
        public virtual Task<WebResult<ReportResponseModel>> GetReport(int reportId, string filterColumnName, string filter, bool useDefaultFilter, int limit, string sortText) => Task.Run(async () => await _apiService.ReportsAndLists.GetReport(reportId, filterColumnName, filter, useDefaultFilter, limit, sortText).ConfigureAwait(false));

        /// <summary>
        /// Calving graph by graph id, with no local caching.
        /// </summary>
        public virtual Task<WebResult<GraphResultModel>> GetExpectedCalvingGraph(int graphId) => Task.Run(async () => await _apiService.ReportsAndLists.GetExpectedCalvingGraph(graphId).ConfigureAwait(false));

        /// <summary>
        /// Saving the sort order uses one endpoint for generic reports and a separate one for each
        /// breeding list below, all with the same model type.
        /// </summary>
        public Task<WebResult<ReportSortSavingModel>> SaveReportSorting(ReportSortSavingModel model) => Task.Run(async () => await _apiService.ReportsAndLists.SaveReportSorting(model).ConfigureAwait(false));

        /// <summary>
        /// Sort saving for the breeding animal list.
        /// </summary>
        public Task<WebResult<ReportSortSavingModel>> SaveReportSortingAnimalListBreeding(ReportSortSavingModel model) => Task.Run(async () => await _apiService.ReportsAndLists.SaveReportSortingAnimalListBreeding(model).ConfigureAwait(false));

        /// <summary>
        /// Sort saving for the breeding culled list.
        /// </summary>
        public Task<WebResult<ReportSortSavingModel>> SaveReportSortingCulledListBreeding(ReportSortSavingModel model) => Task.Run(async () => await _apiService.ReportsAndLists.SaveReportSortingCulledListBreeding(model).ConfigureAwait(false));

        /// <summary>
        /// Sort saving for the breeding group list.
        /// </summary>
        public Task<WebResult<ReportSortSavingModel>> SaveReportSortingGroupListBreeding(ReportSortSavingModel model) => Task.Run(async () => await _apiService.ReportsAndLists.SaveReportSortingGroupListBreeding(model).ConfigureAwait(false));

        //Setup Task
        public Task<WebResult<AuthStatusModel>> GetAuthStatus() => Task.Run(async () => await _apiService.Setup.GetAuthStatus().ConfigureAwait(false));

        /// <summary>
        /// Sends the sign-in request and returns the token response. Storing the token is left to
        /// the caller.
        /// </summary>
        public Task<WebResult<LoginResponseModel>> GetLoginToken(LoginRequestModel signInRequest) => Task.Run(async () => await _apiService.Setup.GetLoginToken(signInRequest).ConfigureAwait(false));

        /// <summary>
        /// Exchanges a refresh model for a new token result.
        /// </summary>
        public Task<WebResult<RefreshResultModel>> UpdateToken(RefreshModel refreshModel) => Task.Run(async () => await _apiService.Setup.UpdateToken(refreshModel).ConfigureAwait(false));

        /// <summary>
        /// Validation result has no payload; callers rely only on the success or error state.
        /// </summary>
        public Task<WebResult<EmpyWebResult>> GetTokenValidation() => Task.Run(async () => await _apiService.Setup.GetTokenValidation().ConfigureAwait(false));

        /// <summary>
        /// Authorisation check with no arguments.
        /// </summary>
        public virtual Task<WebResult<AuthorizedModel>> GetLoginAuthorized() => Task.Run(async () => await _apiService.Setup.GetLoginAuthorized().ConfigureAwait(false));

        //Setup 
        public virtual Task<WebResult<LoginModel>> GetConfiguration() => Task.Run(async () => await _apiService.Setup.GetConfiguration().ConfigureAwait(false));

        /// <summary>
        /// Shares the LoginModel result type with GetConfiguration but calls a separate API method.
        /// </summary>
        public virtual Task<WebResult<LoginModel>> GetConfiguration_Old() => Task.Run(async () => await _apiService.Setup.GetConfiguration_Old().ConfigureAwait(false));

        /// <summary>
        /// About information, fetched without caching.
        /// </summary>
        public virtual Task<WebResult<AboutModel>> GetAbout() => Task.Run(async () => await _apiService.Setup.GetAbout().ConfigureAwait(false));

        /// <summary>
        /// Sends the requested server version string as given.
        /// </summary>
        public virtual Task<WebResult<SoftwareBatchResponseModel>> RequestUpdateServerVersion(string version) => Task.Run(async () => await _apiService.Setup.RequestUpdateServerVersion(version).ConfigureAwait(false));

        /// <summary>
        /// Checks for a server upgrade. ServerUpgrade below returns an untyped object payload.
        /// </summary>
        public virtual Task<WebResult<ServerUpgradeVersionModel>> ServerUpgradeCheck() => Task.Run(async () => await _apiService.Setup.ServerUpgradeCheck().ConfigureAwait(false));

        /// <summary>
        /// Starts the server upgrade; the payload stays untyped.
        /// </summary>
        public virtual Task<WebResult<object>> ServerUpgrade() => Task.Run(async () => await _apiService.Setup.ServerUpgrade().ConfigureAwait(false));

        /// <summary>
        /// Outbox model, fetched on every call.
        /// </summary>
        public virtual Task<WebResult<OutboxModel>> GetOutboxModel() => Task.Run(async () => await _apiService.Setup.GetOutboxModel().ConfigureAwait(false));

        /// <summary>
        /// Reads the trial status from the server and does not consult the "PremiumTrial" cache
        /// entry that EditPremiumTrial writes.
        /// </summary>
        public virtual Task<WebResult<PremiumTrialStatusModel>> GetPremiumTrial() => Task.Run(async () => await _apiService.Setup.GetPremiumTrial().ConfigureAwait(false));

        /// <summary>
        /// Sends the trial change to the server and, on success, stores the server's returned
        /// status in the user-account cache.
        /// </summary>
        public virtual Task<WebResult<PremiumTrialStatusModel>> EditPremiumTrial(PremiumTrialStatusModel premiumTrial) => Task.Run(async () =>
        {
            var res = await _apiService.Setup.EditPremiumTrial(premiumTrial).ConfigureAwait(false);
            // Only the payload (a PremiumTrialStatusModel) is stored under "PremiumTrial", not the
            // WebResult wrapper that the LED report list caches. Readers of that key must expect
            // the bare model.
            if (!res.HasError && res.HasData)
                await CacheHelper.InsertObject("PremiumTrial", res.Data, CacheType.UserAccount, false).ConfigureAwait(false);
            return res;
        });
        
        /// <summary>
        /// Network configuration, fetched fresh on every call.
        /// </summary>
        public virtual Task<WebResult<NetworkConfigurationModel>> GetNetworkConfiguration() => Task.Run(async () => await _apiService.Setup.GetNetworkConfiguration().ConfigureAwait(false));

        /// <summary>
        /// Starts a data-sharing sign-in; the sign-in response is returned as the server sends it.
        /// </summary>
        public virtual Task<WebResult<DataSharingSignInResponse>> SignInToDataSharing(DataSharingSignInRequest request) => Task.Run(async () => await _apiService.Setup.SignInToDataSharing(request).ConfigureAwait(false));
        
        /// <summary>
        /// Polls data-sharing sign-in status for the correlation id passed in.
        /// </summary>
        public virtual Task<WebResult<DataSharingSignInStatusResponse>> GetSignInToDataSharingStatus(string correlationId) => Task.Run(async () => await _apiService.Setup.GetSignInToDataSharingStatus(correlationId).ConfigureAwait(false));

        //Sire task
        public virtual Task<WebResult<CollectionResult<SireModel>>> GetAllSireLists() => Task.Run(async () => await _localCache.GetAllSireLists().ConfigureAwait(false));

        /// <summary>
        /// The sire list itself is read only from the local cache, so add, edit and remove each
        /// hand their server result to that cache to keep it matching the server.
        /// </summary>
        public virtual Task<WebResult<SireModel>> AddNewSire(SireModel addSire) => Task.Run(async () =>
        {
            var res = await _apiService.Sire.AddNewSire(addSire).ConfigureAwait(false);
            // The result goes to the cache whatever its outcome; this method does no success check
            // before the cache call.
            await _localCache.AddSire(res).ConfigureAwait(false);
            return res;
        });

        /// <summary>
        /// Same server-then-cache order as AddNewSire.
        /// </summary>
        public virtual Task<WebResult<SireModel>> EditSire(SireModel updatedSire) => Task.Run(async () =>
        {
            var res = await _apiService.Sire.EditSire(updatedSire).ConfigureAwait(false);
            // The edited sire's server result is handed to the cache as it stands.
            await _localCache.UpDateSire(res).ConfigureAwait(false);
            return res;
        });

        /// <summary>
        /// Removal passes sireId to the cache alongside the result, because the
        /// ErrorTypeModelResult payload does not carry the removed sire.
        /// </summary>
        public virtual Task<WebResult<ErrorTypeModelResult>> RemoveSire(int sireId) => Task.Run(async () =>
        {
            var res = await _apiService.Sire.RemoveSire(sireId).ConfigureAwait(false);
            // The cache receives both the removal result and the sire id.
            await _localCache.RemoveSire(res, sireId).ConfigureAwait(false);
            return res;
        });

        /// <summary>
        /// Shift id and limit are passed straight to the sorting API.
        /// </summary>
        public virtual Task<WebResult<SortingReportResponseModel>> GetSortingReport(int shiftId, int limit) => Task.Run(async () => await _apiService.Sorting.GetSortingReport(shiftId, limit));

        /// <summary>
        /// Returns the API task directly, without Task.Run, so the call's synchronous part runs on
        /// the caller's thread.
        /// </summary>
        public virtual Task<WebResult<SchedulerModel>> GetSortingGateSchedulerData(int relativeWeek) => _apiService.Sorting.GetSortingGateSchedulerData(relativeWeek);

        /// <summary>
        /// A null penId is forwarded unchanged; the API layer decides what it means.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> SetQuickSortForAnimal(int animalId, int? penId) => Task.Run(async () => await _apiService.Sorting.SetQuickSortForAnimal(animalId, penId).ConfigureAwait(false));

        /// <summary>
        /// Sorting pens, fetched fresh on every call.
        /// </summary>
        public virtual Task<WebResult<SortingPensModel>> GetSortingPens() => Task.Run(async () => await _apiService.Sorting.GetSortingPens().ConfigureAwait(false));

        /// <summary>
        /// Fetches a single sorting task by id.
        /// </summary>
        public virtual Task<WebResult<SortingTaskModel>> GetSortingTask(int taskId) => Task.Run(async () => await _apiService.Sorting.GetSortingTask(taskId).ConfigureAwait(false));

        /// <summary>
        /// Create and save both take the full task model and return no payload.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> CreateSortingTask(SortingTaskModel task) => Task.Run(async () => await _apiService.Sorting.CreateSortingTask(task).ConfigureAwait(false));

        /// <summary>
        /// Saves an existing task using the same model type as creation.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> SaveSortingTask(SortingTaskModel task) => Task.Run(async () => await _apiService.Sorting.SaveSortingTask(task));

        /// <summary>
        /// Deletes by task id.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> DeleteSortingTask(int taskId) => Task.Run(async () => await _apiService.Sorting.DeleteSortingTask(taskId).ConfigureAwait(false));

        /// <summary>
        /// Fetches several tasks at once by their string ids.
        /// </summary>
        public Task<WebResult<SortingTasksModel>> GetSortingTasks(List<string> ids) => Task.Run(async () => await _apiService.Sorting.GetSortingTasks(ids).ConfigureAwait(false));

        /// <summary>
        /// Shift history, fetched without caching.
        /// </summary>
        public virtual Task<WebResult<ShiftsHistoryModel>> GetShiftsHistory() => Task.Run(async () => await _apiService.Sorting.GetShiftsHistory().ConfigureAwait(false));

        /// <summary>
        /// Sorting gate metadata, fetched on every call.
        /// </summary>
        public virtual Task<WebResult<SortingGateMetaDataModel>> GetSortingGateMetaData() => Task.Run(async () => await _apiService.Sorting.GetSortingGateMetaData().ConfigureAwait(false));

        /// <summary>
        /// Working lists are always fetched from the server, with no local cache.
        /// </summary>
        public virtual Task<WebResult<List<WorkingListApiModel>>> GetWorkingLists() => Task.Run(async () => await _apiService.WorkingList.GetWorkingLists().ConfigureAwait(false));

        /// <summary>
        /// Create and edit both return the stored working list model.
        /// </summary>
        public virtual Task<WebResult<WorkingListApiModel>> CreateNewWorkingList(WorkingListApiModel workingList) => Task.Run(async () => await _apiService.WorkingList.CreateNewWorkingList(workingList).ConfigureAwait(false));

        /// <summary>
        /// Edit sends the full working list model.
        /// </summary>
        public virtual Task<WebResult<WorkingListApiModel>> EditWorkingList(WorkingListApiModel workingList) => Task.Run(async () => await _apiService.WorkingList.EditWorkingList(workingList).ConfigureAwait(false));

        /// <summary>
        /// Deletes by working list id.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> DeleteWorkingList(int workingListId) => Task.Run(async () => await _apiService.WorkingList.DeleteWorkingList(workingListId).ConfigureAwait(false));

        /// <summary>
        /// Working list reports, fetched fresh each call.
        /// </summary>
        public virtual Task<WebResult<List<WorkingListReportApiModel>>> GetWorkingListReports() => Task.Run(async () => await _apiService.WorkingList.GetWorkingListReports());

        /// <summary>
        /// Results for one working list, by id.
        /// </summary>
        public virtual Task<WebResult<WorkingListResultsApiModel>> GetWorkingListResults(int workingListId) => Task.Run(async () => await _apiService.WorkingList.GetWorkingListResults(workingListId).ConfigureAwait(false));

        /// <summary>
        /// Parlor list, fetched on every call.
        /// </summary>
        public virtual Task<WebResult<ParlorListModel>> GetParlorsList() => Task.Run(async () => await _apiService.Terminal.GetParlorsList().ConfigureAwait(false));

        /// <summary>
        /// Milking points are listed per entity id.
        /// </summary>
        public virtual Task<WebResult<MilkingPointsListModel>> GetMilkingPointsList(int entityId) => Task.Run(async () => await _apiService.Terminal.GetMilkingPointsList(entityId).ConfigureAwait(false));

        /// <summary>
        /// A milking point is addressed by both its parlor id and its own id.
        /// </summary>
        public virtual Task<WebResult<MilkingPointDetails>> GetMilkingPoint(int parlorId, int milkingPointId) => Task.Run(async () => await _apiService.Terminal.GetMilkingPoint(parlorId, milkingPointId).ConfigureAwait(false));

        /// <summary>
        /// Assignment needs the parlor, the cow and a model describing the target milking point.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> AssignCow(int parlorId, int cowId, AssignCowToMilkingPointModel model) => Task.Run(async () => await _apiService.Terminal.AssignCow(parlorId, cowId, model).ConfigureAwait(false));

        /// <summary>
        /// Rinsing is allowed per parlor, with the model carrying the details.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> AllowRinsing(int parlorId, EnableRinsingModel model) => Task.Run(async () => await _apiService.Terminal.AllowRinsing(parlorId, model).ConfigureAwait(false));

        /// <summary>
        /// Gate state is set per milking point within a parlor.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> RotaryBackGateState(int parlorId, int milkingPointId, RotaryBackGateStateModel model) => Task.Run(async () => await _apiService.Terminal.RotaryBackGateState(parlorId, milkingPointId, model).ConfigureAwait(false));

        /// <summary>
        /// Enable is per parlor. Disable also names the animal, so the two calls are not
        /// symmetrical.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> EnableQuickSort(int parlorId, QuickSortModel model) =>Task.Run(async () => await _apiService.Terminal.EnableQuickSort(parlorId, model).ConfigureAwait(false));

        /// <summary>
        /// Disabling quick sort takes the parlor id, the animal id and the model.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> DisableQuickSort(int parlorId, int animalId, QuickSortModel model) =>Task.Run(async () => await _apiService.Terminal.DisableQuickSort(parlorId, animalId, model).ConfigureAwait(false));

        /// <summary>
        /// Effectiveness metadata is read by entity id; SetMilkingEffectivenessMetadata writes it
        /// with a separate update model.
        /// </summary>
        public virtual Task<WebResult<MilkingEffectivenessMetaDataModel>> GetMilkingEffectivenessMetadata(int entityId) => Task.Run(async () => await _apiService.Terminal.GetMilkingEffectivenessMetadata(entityId).ConfigureAwait(false));
        
        /// <summary>
        /// Clears prevent-milking on one milking point.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> DisablePreventMilking(int parlorId, int milkingPointId) => Task.Run(async () => await _apiService.Terminal.DisablePreventMilking(parlorId, milkingPointId).ConfigureAwait(false));
        
        /// <summary>
        /// Runs an entrance id action on one milking point, as described by the model.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> RunEntranceId(int parlorId, int milkingPointId, EntranceIdActionModel model) => Task.Run(async () => await _apiService.Terminal.RunEntranceId(parlorId, milkingPointId, model).ConfigureAwait(false));
        
        /// <summary>
        /// Milk data for milking effectiveness, by entity id.
        /// </summary>
        public virtual Task<WebResult<MilkDataModel>> GetMilkingEffectivenessMilkData(int entityId) => Task.Run(async () => await _apiService.Terminal.GetMilkingEffectivenessMilkData(entityId).ConfigureAwait(false));
        
        /// <summary>
        /// Cow data for milking effectiveness, by entity id.
        /// </summary>
        public virtual Task<WebResult<CowsDataModel>> GetMilkingEffectivenessCowsData(int entityId) => Task.Run(async () => await _apiService.Terminal.GetMilkingEffectivenessCowsData(entityId).ConfigureAwait(false));
        
        /// <summary>
        /// Writes the effectiveness metadata through the update model.
        /// </summary>
        public virtual Task<WebResult<EmpyWebResult>> SetMilkingEffectivenessMetadata(int entityId, MilkingEffectivenessMetaDataUpdateModel model) => Task.Run(async () => await _apiService.Terminal.SetMilkingEffectivenessMetadata(entityId, model).ConfigureAwait(false));
                
        /// <summary>
        /// Abnormal milking data, by entity id.
        /// </summary>
        public virtual Task<WebResult<AbnormalMilkingModel>> GetMilkingEffectivenessAbnormalData(int entityId) => Task.Run(async () => await _apiService.Terminal.GetMilkingEffectivenessAbnormalData(entityId).ConfigureAwait(false));

        /// <summary>
        /// The route set is requested for the exact server version string passed in.
        /// </summary>
        public virtual Task<WebResult<HomePageResult>> GetAllRoutesForServerVersion(string serverVersion) => Task.Run(async () => await _apiService.Setup.GetAllRoutesForServerVersion(serverVersion).ConfigureAwait(false));

        /// <summary>
        /// Requests presigned locations for translation files, as described by the request model.
        /// </summary>
        public virtual Task<WebResult<BasePresignedUrlResult<TranslationPresignedUrlModel>>> GetTranslationsPresignedUrl(TranslationPresignedUrlRequest presignedUrlRequest) => Task.Run(async () => await _apiService.DataFetcher.GetTranslationsPresignedUrl(presignedUrlRequest).ConfigureAwait(false));

        /// <summary>
        /// The caller picks TData to match the stored file at the given path; the payload type is
        /// not checked here.
        /// </summary>
        public virtual Task<WebResult<TData>> GetDataPresignedUrl<TData>(string s3StorageFilePath) => Task.Run(async () => await _apiService.DataFetcher.GetDataPresignedUrl<TData>(s3StorageFilePath).ConfigureAwait(false));
    }
}
