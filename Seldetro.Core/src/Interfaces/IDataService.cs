/*
 * Declares the asynchronous calls the app makes for setups, animals and events, groups and
 * routines, LED tasks, reports, login, sires, sorting gates, working lists, parlors and milking
 * points, milking effectiveness, data sharing and translations. Every method returns a Task of
 * WebResult wrapping the payload type, and calls with no payload use EmpyWebResult as that type.
 * Callers await the task and read the outcome from the WebResult. No method takes a cancellation
 * token, so a started call cannot be cancelled through this interface.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Chart.ShiftMilk;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using System.Threading.Tasks;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.DataSharing;
using Seldetro.Core.Models.Details;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Group.Breeding;
using Seldetro.Core.Models.GroupEvents;
using Seldetro.Core.Models.GroupEvents.Wrappers;
using Seldetro.Core.Models.KPI;
using Seldetro.Core.Models.Led;
using Seldetro.Core.Models.LedLightning;
using Seldetro.Core.Models.LedLightning.API;
using Seldetro.Core.Models.Notes;
using Seldetro.Core.Models.Parlors;
using Seldetro.Core.Models.Reports;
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
using Seldetro.Core.Enums;
using Seldetro.Core.Models.DataFetcher;
using Seldetro.Core.Models.Terminal.AllMilkingPoints;

namespace Seldetro.Core.Interfaces
{
    /// <summary>
    /// The server and cache calls of DataService that callers make through the container.
    /// </summary>
    public interface IDataService
    {
        /// <summary>
        /// T is bound to BaseSetupModel, so the caller chooses the concrete setup model that the
        /// response for the given graph type is read as.
        /// </summary>
        Task<WebResult<T>> GetSetup<T>(GraphType graphType) where T : BaseSetupModel;

        /// <summary>
        /// Takes the base setup type, so any setup model can be sent with its graph type, and
        /// answers with a SetupResultModel.
        /// </summary>
        Task<WebResult<SetupResultModel>> SetSetup(GraphType graphType, BaseSetupModel setupModel);

        /// <summary>
        /// The payload is typed as object, so the caller gets no typed setup model back from a
        /// reset.
        /// </summary>
        Task<WebResult<object>> ResetSetupAsObject(GraphType graphType);

        Task<WebResult<CowEventsResult>> GetCowEvents(int cowId);

        Task<WebResult<TimelineBreedingResult>> GetAnimalTimelineBreeding(int animalId);

        Task<WebResult<CollectionResult<AvailableEventsModel>>> GetAvailableEvents(int cowId);

        Task<WebResult<CreateCowEventResult>> CreateEvent(BaseEventModel cowEvent);

        /// <summary>
        /// Edit and remove name the event by both cowId and eventId, while create and stop take
        /// only the event model.
        /// </summary>
        Task<WebResult<CreateCowEventResult>> EditEvent(int cowId, int eventId, BaseEventModel cowEvent);

        Task<WebResult<EmpyWebResult>> RemoveEvent(int cowId, int eventId);

        Task<WebResult<BaseEventModel>> StopEvent(BaseEventModel cowEvent);

        Task<WebResult<AnimalInfoModel>> GetAnimalInfo(int entityId);

        Task<WebResult<AnimalDetailsResult>> GetAnimalDetails(int cowId);

        Task<WebResult<AnimalInfoMetaDataModel>> GetAnimalDetailsMetaData(int cowId);

        Task<WebResult<EmpyWebResult>> EditAnimalDetails(int animalId, AnimalDetailsRequest details);

        Task<WebResult<CowsMetadata>> GetCowMetaData();

        Task<WebResult<MalesMetadata>> GetMalesMetaData();

        Task<WebResult<ErrorModelResult>> AddFemale(NewFemaleModel cowModel);

        Task<WebResult<ErrorModelResult>> AddMale(NewMaleModel cowModel);

        /// <summary>
        /// Only cowId and graphId are required; when omitted, resolution defaults to Hour and
        /// series, events and days default to null.
        /// </summary>
        Task<WebResult<CowGraphResultModel>> GetCowGraphData(int cowId, int graphId, string resolution = "Hour", string series = null, string events = null, string days = null);

        /// <summary>
        /// Shares the Hour resolution default and the null days default with GetCowGraphData.
        /// </summary>
        Task<WebResult<ShiftMilkGraphResultModel>> GetCowShiftMilkGraphData(int cowId, string resolution = "Hour", string days = null);

        /// <summary>
        /// Sets the favorite flag of one report by id; the response type is spelled
        /// ReportIsFavouriteResponse.
        /// </summary>
        Task<WebResult<ReportIsFavouriteResponse>> SetReportIsFavorite(int reportId, bool isFavorite);

        Task<WebResult<List<KpiModel>>> GetAllKpi();

        Task<WebResult<List<ReportHeaderModel>>> GetAllReports(bool favoriteOnly);

        Task<WebResult<CollectionResult<SearchEntity>>> GetSearchEntities();

        Task<WebResult<GroupEditBreedingModel>> EditGroupBreeding(GroupEditBreedingModel groupDetails);

        Task<WebResult<GroupEditBreedingModel>> CreateGroupBreeding(GroupEditBreedingModel groupModel);

        Task<WebResult<ErrorModelResult>> RemoveGroup(int entityId);

        /// <summary>
        /// Takes entityId, filter, limit and sort in that order, while GetAnimalsBreeding and
        /// GetCulledBreeding take filter, limit and sortText, and GetGroupsBreeding puts limit
        /// first.
        /// </summary>
        Task<WebResult<ReportResponseModel>> GetAllGroupAnimalsBreeding(int entityId, string filter, int limit, string sort);

        Task<WebResult<GroupInfoModel>> GetGroupInfo(int entityId);

        Task<WebResult<GroupCardBreedingModel>> GetGroupDetailsBreeding(int groupId, bool withAvg);

        Task<WebResult<GroupsBreedingMetaDataModel>> GetGroupBreedingMetaData();

        Task<WebResult<CollectionResult<GroupRoutineNoteModel>>> GetGroupRoutineNotes();

        Task<WebResult<CollectionResult<SearchEntity>>> GetGroups();

        Task<WebResult<GroupRoutineNoteMetadata>> GetGroupRoutineNoteMetaData();

        Task<WebResult<GroupRoutineNoteModel>> SaveGroupRoutineNote(GroupRoutineNoteModel noteModel);

        Task<WebResult<EmpyWebResult>> RemoveGroupRoutineNote(int noteId);

        Task<WebResult<GroupRoutineNoteModel>> CreateGroupRoutineNote(GroupRoutineNoteModel noteModel);

        Task<WebResult<CollectionResult<GroupRoutineEvent>>> GetGroupRoutineEventsBreeding();

        Task<WebResult<GroupRoutineEventsMetadata>> GetGroupRoutineEventsMetadataBreeding();

        /// <summary>
        /// Create, edit and delete of routine events all answer with a SingleErrorResultModel; edit
        /// and delete name the event by groupRoutineEventId.
        /// </summary>
        Task<WebResult<SingleErrorResultModel>> CreateGroupRoutineEventBreeding(ModifyGroupRoutineEvent routineEvent);

        Task<WebResult<SingleErrorResultModel>> EditGroupRoutineEventBreeding(int groupRoutineEventId, ModifyGroupRoutineEvent routineEvent);

        Task<WebResult<SingleErrorResultModel>> DeleteGroupRoutineEventBreeding(int groupRoutineEventId);

        Task<WebResult<ErrorModelResult>> SetGlobalLedOperationStatus(LedOperationActivationModel model);

        Task<WebResult<LedWorkingListResult>> GetLedTasks();

        Task<WebResult<ErrorModelResult>> TurnOnLed(TurnOnLedModel turnOnLedModel);

        /// <summary>
        /// TurnOffLedModel declares no members, so this request carries no fields of its own.
        /// </summary>
        Task<WebResult<ErrorModelResult>> TurnOffLed(TurnOffLedModel turnOffLedModel);

        Task<WebResult<LedReportApiModel>> GetLedLightningReport();

        Task<WebResult<LedWorkingListApiModel>> CreateNewLedTask(LedWorkingListApiModel workingList);

        Task<WebResult<LedWorkingListApiModel>> EditLedTask(LedWorkingListApiModel workingList);

        Task<WebResult<ReportListModel>> GetLedReportList();

        /// <summary>
        /// Names the task by ledTaskId and passes the enabled state in a LedTaskEnabledModel.
        /// </summary>
        Task<WebResult<EmpyWebResult>> ToggleLedTaskEnabled(int ledTaskId, LedTaskEnabledModel model);

        Task<WebResult<EmpyWebResult>> DeleteLedTask(int ledTaskId);

        Task<WebResult<ErrorModelResult>> RemoveAnimalFromCulled(IsCulledRequests culledModel);

        Task<WebResult<ReportResponseModel>> GetAnimalsBreeding(string filter, int limit, string sortText);

        Task<WebResult<ReportResponseModel>> GetCulledBreeding(string filter, int limit, string sortText);

        /// <summary>
        /// Here limit comes before filter, unlike the other breeding lists. Swapping filter and
        /// sortText still compiles because both are strings, so the argument order must be kept by
        /// hand.
        /// </summary>
        Task<WebResult<ReportResponseModel>> GetGroupsBreeding(int limit, string filter, string sortText);

        /// <summary>
        /// filterColumnName, filter and sortText are all strings, so only their position tells them
        /// apart; useDefaultFilter and limit are the only non-string options.
        /// </summary>
        Task<WebResult<ReportResponseModel>> GetReport(int reportId, string filterColumnName, string filter, bool useDefaultFilter, int limit, string sortText);

        Task<WebResult<GraphResultModel>> GetExpectedCalvingGraph(int graphId);

        /// <summary>
        /// The four sort-saving calls take and return a ReportSortSavingModel. The caller picks the
        /// one that matches the list being sorted: a report, the breeding animal list, the culled
        /// list or the group list.
        /// </summary>
        Task<WebResult<ReportSortSavingModel>> SaveReportSorting(ReportSortSavingModel model);

        Task<WebResult<ReportSortSavingModel>> SaveReportSortingAnimalListBreeding(ReportSortSavingModel model);

        Task<WebResult<ReportSortSavingModel>> SaveReportSortingCulledListBreeding(ReportSortSavingModel model);

        Task<WebResult<ReportSortSavingModel>> SaveReportSortingGroupListBreeding(ReportSortSavingModel model);

        Task<WebResult<AuthStatusModel>> GetAuthStatus();

        /// <summary>
        /// GetLoginToken answers with a LoginResponseModel, and UpdateToken builds a
        /// RefreshResultModel from a RefreshModel; GetTokenValidation returns no payload.
        /// </summary>
        Task<WebResult<LoginResponseModel>> GetLoginToken(LoginRequestModel signInRequest);

        Task<WebResult<RefreshResultModel>> UpdateToken(RefreshModel refreshModel);

        Task<WebResult<EmpyWebResult>> GetTokenValidation();

        Task<WebResult<LoginModel>> GetConfiguration();

        Task<WebResult<AboutModel>> GetAbout();

        Task<WebResult<PremiumTrialStatusModel>> EditPremiumTrial(PremiumTrialStatusModel premiumTrial);

        Task<WebResult<NetworkConfigurationModel>> GetNetworkConfiguration();

        Task<WebResult<CollectionResult<SireModel>>> GetAllSireLists();

        Task<WebResult<SireModel>> AddNewSire(SireModel addSire);

        Task<WebResult<SireModel>> EditSire(SireModel updatedSire);

        /// <summary>
        /// Answers with ErrorTypeModelResult, unlike RemoveGroup, which answers with
        /// ErrorModelResult.
        /// </summary>
        Task<WebResult<ErrorTypeModelResult>> RemoveSire(int sireId);

        Task<WebResult<SortingReportResponseModel>> GetSortingReport(int shiftId, int limit);

        /// <summary>
        /// penId is a nullable int, so a call may name no pen at all.
        /// </summary>
        Task<WebResult<EmpyWebResult>> SetQuickSortForAnimal(int animalId, int? penId);

        Task<WebResult<SortingPensModel>> GetSortingPens();

        /// <summary>
        /// GetSortingTask takes one integer taskId, while GetSortingTasks takes a list of string
        /// ids.
        /// </summary>
        Task<WebResult<SortingTaskModel>> GetSortingTask(int taskId);

        Task<WebResult<EmpyWebResult>> CreateSortingTask(SortingTaskModel task);

        Task<WebResult<EmpyWebResult>> SaveSortingTask(SortingTaskModel task);

        Task<WebResult<EmpyWebResult>> DeleteSortingTask(int taskId);

        Task<WebResult<ShiftsHistoryModel>> GetShiftsHistory();

        Task<WebResult<SortingGateMetaDataModel>> GetSortingGateMetaData();

        /// <summary>
        /// relativeWeek is passed as an integer; the interface sets no range on it.
        /// </summary>
        Task<WebResult<SchedulerModel>> GetSortingGateSchedulerData(int relativeWeek);

        Task<WebResult<SortingTasksModel>> GetSortingTasks(List<string> ids);

        Task<WebResult<List<WorkingListApiModel>>> GetWorkingLists();

        Task<WebResult<WorkingListApiModel>> CreateNewWorkingList(WorkingListApiModel workingList);

        Task<WebResult<WorkingListApiModel>> EditWorkingList(WorkingListApiModel workingList);

        Task<WebResult<EmpyWebResult>> DeleteWorkingList(int workingListId);

        Task<WebResult<List<WorkingListReportApiModel>>> GetWorkingListReports();

        Task<WebResult<WorkingListResultsApiModel>> GetWorkingListResults(int workingListId);

        Task<WebResult<ParlorListModel>> GetParlorsList();

        /// <summary>
        /// Milking point calls name the parlor by parlorId and the point by milkingPointId;
        /// GetMilkingPointsList takes an entityId instead.
        /// </summary>
        Task<WebResult<MilkingPointsListModel>> GetMilkingPointsList(int entityId);

        Task<WebResult<MilkingPointDetails>> GetMilkingPoint(int parlorId, int milkingPointId);

        Task<WebResult<EmpyWebResult>> AssignCow(int parlorId, int cowId, AssignCowToMilkingPointModel model);

        /// <summary>
        /// EnableRinsingModel holds a single EnableRinsing flag, so the same call carries either
        /// true or false for the parlor.
        /// </summary>
        Task<WebResult<EmpyWebResult>> AllowRinsing(int parlorId, EnableRinsingModel model);

        Task<WebResult<EmpyWebResult>> RotaryBackGateState(int parlorId, int milkingPointId, RotaryBackGateStateModel model);

        Task<WebResult<EmpyWebResult>> EnableQuickSort(int parlorId, QuickSortModel model);

        /// <summary>
        /// Enabling quick sort needs only the parlor and a QuickSortModel, while disabling also
        /// names the animal by animalId.
        /// </summary>
        Task<WebResult<EmpyWebResult>> DisableQuickSort(int parlorId, int animalId, QuickSortModel model);

        /// <summary>
        /// All milking effectiveness calls are keyed by one entityId;
        /// SetMilkingEffectivenessMetadata sends its changes in a
        /// MilkingEffectivenessMetaDataUpdateModel.
        /// </summary>
        Task<WebResult<MilkingEffectivenessMetaDataModel>> GetMilkingEffectivenessMetadata(int entityId);

        Task<WebResult<EmpyWebResult>> DisablePreventMilking(int parlorId, int milkingPointId);

        /// <summary>
        /// Names both the parlor and the milking point and passes the requested action in an
        /// EntranceIdActionModel.
        /// </summary>
        Task<WebResult<EmpyWebResult>> RunEntranceId(int parlorId, int milkingPointId, EntranceIdActionModel model);

        Task<WebResult<MilkDataModel>> GetMilkingEffectivenessMilkData(int entityId);

        Task<WebResult<CowsDataModel>> GetMilkingEffectivenessCowsData(int entityId);

        Task<WebResult<EmpyWebResult>> SetMilkingEffectivenessMetadata(int entityId, MilkingEffectivenessMetaDataUpdateModel model);

        Task<WebResult<AbnormalMilkingModel>> GetMilkingEffectivenessAbnormalData(int entityId);

        Task<WebResult<DataSharingSignInResponse>> SignInToDataSharing(DataSharingSignInRequest request);

        /// <summary>
        /// Sign-in returns a DataSharingSignInResponse; the status of a sign-in is then requested
        /// by the correlationId string.
        /// </summary>
        Task<WebResult<DataSharingSignInStatusResponse>> GetSignInToDataSharingStatus(string correlationId);

        /// <summary>
        /// Takes the server version as a string and answers with a HomePageResult.
        /// </summary>
        Task<WebResult<HomePageResult>> GetAllRoutesForServerVersion(string serverVersion);

        /// <summary>
        /// The request model goes in, and a presigned url result typed for translations comes back.
        /// </summary>
        Task<WebResult<BasePresignedUrlResult<TranslationPresignedUrlModel>>> GetTranslationsPresignedUrl(TranslationPresignedUrlRequest presignedUrlRequest);
    }
}
