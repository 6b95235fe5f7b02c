/*
 * Drives the screen for one milking point in a parlor. It loads the point's details from the data
 * service using the parlor and milking-point IDs passed in navigation. It then fills the title,
 * the assigned cow number, four grouped lists of active effects, the entrance-ID action menu and
 * the quick-sort and back-gate switches. The server's list of allowed action types decides what is
 * shown. User commands send requests for the same parlor and milking point, and several of them
 * close the screen on success. Insert and change-cow open a pairing screen and wait for one
 * messenger message before reloading the cow number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Extensions;
using Seldetro.Core.Helpers;
using Seldetro.Core.IProviders;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.Terminal.MilkingPoint;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace Seldetro.Core.ViewModels.Terminal.MilkingPoint;

[Versioning(ViewModelType.MilkingPointViewModel, "1.0")]
public class MilkingPointViewModel : BaseViewModel<InitParamsWithType<MilkingPointNavigationParams>>
{
    /// <summary>
    /// Shown as the cow number when the milking point details cannot be loaded, at first load or
    /// after a pairing message.
    /// </summary>
    private const string CowInfoEmptyPlaceholder = "-";

    private string _cowNumber;
    /// <summary>
    /// Gate for HandleQuickSortStatusChange. While it is false, setting IsQuickSortEnabled only
    /// updates the label and sends no request. SetupMilkingPointQuickSort clears it while it copies
    /// the server state into the switch.
    /// </summary>
    private bool _isQuickSortInitializationComplete;
    private bool _isQuickSortEnabled;
    private bool _isQuickSortVisible;
    private bool _isQuickSortOperationRunning;
    private bool _isAddEventOptionVisible;
    private string _quickSortLabel;
    private bool _isActionsButtonVisible;
    private bool _isActionsMenuVisible;
    private readonly INotifyUserProvider _notifyUserProvider;
    /// <summary>
    /// Non-null only while a pairing-message subscription is active.
    /// SubscribeToNewMilkingPointPairMessage checks it so repeated insert or change-cow taps do not
    /// stack handlers. UnsubscribeToNewMilkingPointPairMessage sets it back to null.
    /// </summary>
    private MvxSubscriptionToken _addMilkingPointPairMessageToken;
    private int _entranceIdItemsCount;
    private int _milkingWithAlertReasonsCount;
    private int _manualMilkingReasonsCount;
    private int _dumpMilkReasonsCount;
    private int _preventMilkingReasonsCount;
    private bool _isBackGateEnabled;
    private bool _hasEntranceIdActions;
    private MvxAsyncCommand _openGeneralEventCommand;
    private MvxAsyncCommand _openBackGateCommand;
    private MvxAsyncCommand _closeBackGateCommand;
    private MvxAsyncCommand _toggleQuickSortCommand;
    private MvxAsyncCommand _disablePreventMilkingCommand;
    private MvxCommand _openActionsMenuCommand;
    private MvxCommand _closeActionsMenuCommand;
    private MvxAsyncCommand _actionDeleteCommand;
    private MvxAsyncCommand _actionInsertCommand;
    private MvxAsyncCommand _actionRemoveCommand;
    private MvxAsyncCommand _actionChangeCowCommand;
    private MvxAsyncCommand _actionExchangeUpCommand;
    private MvxAsyncCommand _actionExchangeDownCommand;
    private MvxAsyncCommand _showQuickSortCommand;
    private MvxAsyncCommand _closeCommand;
    private MvxCommand<MilkingEntranceIdActionViewModel> _entranceIdActionCommand;
    /// <summary>
    /// Fixed catalog of every entrance-ID action this screen can show, built once in the
    /// constructor. FillAvailableActions picks from it the entries whose type the server allows.
    /// </summary>
    private List<MilkingEntranceIdActionViewModel> _availableEntranceIdItems;

    public delegate void BackGateEnabledChangedDelegate();

    /// <summary>
    /// Raised only after a successful details load, once IsBackGateEnabled has been set, so
    /// listeners read the new value.
    /// </summary>
    public event BackGateEnabledChangedDelegate OnBackGateEnabledChanged;

    /// <summary>
    /// False when there is no login data or the login data has no sorting value.
    /// </summary>
    public bool IsQuickSortAvailable => AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;
        
    #region EffectOnStation

    public MvxObservableCollection<MilkingEffectReasonViewModel> MilkingWithAlertReasons { get; } = new();

    public MvxObservableCollection<MilkingEffectReasonViewModel> ManualMilkingReasons { get; } = new();

    public MvxObservableCollection<MilkingEffectReasonViewModel> DumpMilkReasons { get; } = new();

    public MvxObservableCollection<MilkingEffectReasonViewModel> PreventMilkingReasons { get; } = new();

    #endregion
        
    #region EntranceIdActions

    public MvxObservableCollection<MilkingEntranceIdActionViewModel> EntranceIdActions { get; } = new();
        
    #endregion

    public MilkingPointViewModel(INotifyUserProvider notifyUserProvider)
    {
        _notifyUserProvider = notifyUserProvider;
        // These handlers keep each Count property equal to its collection's size. Bindings can
        // then use plain int properties, which change on every add or reset.
        EntranceIdActions.CollectionChanged += delegate { EntranceIdItemsCount = EntranceIdActions.Count; };
        MilkingWithAlertReasons.CollectionChanged += delegate { MilkingWithAlertReasonsCount = MilkingWithAlertReasons.Count; };
        ManualMilkingReasons.CollectionChanged += delegate { ManualMilkingReasonsCount = ManualMilkingReasons.Count; };
        DumpMilkReasons.CollectionChanged += delegate { DumpMilkReasonsCount = DumpMilkReasons.Count; };
        PreventMilkingReasons.CollectionChanged += delegate { PreventMilkingReasonsCount = PreventMilkingReasons.Count; };
        // Must run after the collections are wired. The catalog reads the lazy Action* command
        // properties, so those command instances are created here.
        FillAvailableEntranceIdItems();
    }

    public string CowNumber
    {
        get => _cowNumber;
        set => SetProperty(ref _cowNumber, value);
    }

    /// <summary>
    /// Set from the loaded details and passed as MilkingPointAddress to the pairing screen. If
    /// loading fails it keeps its default of 0.
    /// </summary>
    public int MpNumber { get; set; }

    /// <summary>
    /// The setter updates the label and calls HandleQuickSortStatusChange on every assignment. It
    /// does not depend on whether SetProperty reported a change. Assigning this property is what
    /// sends an enable or disable request once initialization is complete.
    /// </summary>
    public bool IsQuickSortEnabled
    {
        get => _isQuickSortEnabled;
        set
        {
            SetProperty(ref _isQuickSortEnabled, value);
            QuickSortLabel = IsQuickSortEnabled ? TextSource[TextTokens.MilkingPoint_QuickSortOn] : TextSource[TextTokens.MilkingPoint_QuickSortOff];
            HandleQuickSortStatusChange();
        }
    }

    public bool IsQuickSortVisible
    {
        get => _isQuickSortVisible;
        set => SetProperty(ref _isQuickSortVisible, value);
    }

    public bool IsQuickSortOperationRunning
    {
        get => _isQuickSortOperationRunning;
        set => SetProperty(ref _isQuickSortOperationRunning, value);
    }

    public string QuickSortLabel
{
    get => _quickSortLabel;
    set => SetProperty(ref _quickSortLabel, value);
}

    public bool IsAddEventOptionVisible
    {
        get => _isAddEventOptionVisible;
        set => SetProperty(ref _isAddEventOptionVisible, value);
    }

    public bool IsActionsButtonVisible
    {
        get => _isActionsButtonVisible;
        set => SetProperty(ref _isActionsButtonVisible, value);
    }
        
    public bool IsActionsMenuVisible
    {
        get => _isActionsMenuVisible;
        set => SetProperty(ref _isActionsMenuVisible, value);
    }

    /// <summary>
    /// Private setter. The value comes only from the CollectionChanged handler on EntranceIdActions
    /// set up in the constructor.
    /// </summary>
    public int EntranceIdItemsCount
    {
        get => _entranceIdItemsCount;
        private set => SetProperty(ref _entranceIdItemsCount, value);
    }
    
    /// <summary>
    /// Like EntranceIdItemsCount, each of these four counts mirrors one effect collection,
    /// including its header row. One effect with two reasons gives 3.
    /// </summary>
    public int MilkingWithAlertReasonsCount
    {
        get => _milkingWithAlertReasonsCount;
        private set => SetProperty(ref _milkingWithAlertReasonsCount, value);
    }
    
    public int ManualMilkingReasonsCount
    {
        get => _manualMilkingReasonsCount;
        private set => SetProperty(ref _manualMilkingReasonsCount, value);
    }
    
    public int DumpMilkReasonsCount
    {
        get => _dumpMilkReasonsCount;
        private set => SetProperty(ref _dumpMilkReasonsCount, value);
    }
    
    public int PreventMilkingReasonsCount
    {
        get => _preventMilkingReasonsCount;
        private set => SetProperty(ref _preventMilkingReasonsCount, value);
    }

    public bool IsBackGateEnabled
    {
        get => _isBackGateEnabled;
        private set => SetProperty(ref _isBackGateEnabled, value);
    }

    /// <summary>
    /// True when at least one server action matched the catalog. ToggleActionsMenu uses it to
    /// decide whether the actions button may reappear.
    /// </summary>
    public bool HasEntranceIdActions
    {
        get => _hasEntranceIdActions;
        private set => SetProperty(ref _hasEntranceIdActions, value);
    }

    #region Commands

    /// <summary>
    /// Each command is created on first access and reused, so bindings and catalog entries share
    /// one instance per action.
    /// </summary>
    public MvxAsyncCommand OpenGeneralEventCommand => _openGeneralEventCommand ??= new MvxAsyncCommand(OpenGeneralEvent);

    /// <summary>
    /// Both back-gate commands send the same request shape and differ only in the state value.
    /// </summary>
    public MvxAsyncCommand OpenBackGateCommand => _openBackGateCommand ??= new MvxAsyncCommand(async () => await ChangeBackGate(RotaryBackGateState.Open));

    public MvxAsyncCommand CloseBackGateCommand => _closeBackGateCommand ??= new MvxAsyncCommand(async () => await ChangeBackGate(RotaryBackGateState.Close));

    public MvxAsyncCommand ToggleQuickSortCommand => _toggleQuickSortCommand ??= new MvxAsyncCommand(ToggleQuickSort);

    public MvxAsyncCommand DisablePreventMilkingCommand => _disablePreventMilkingCommand ??= new MvxAsyncCommand(DisablePreventMilking);

    public MvxCommand OpenActionsMenuCommand => _openActionsMenuCommand ??= new MvxCommand(() => ToggleActionsMenu(true));

    public MvxCommand CloseActionsMenuCommand => _closeActionsMenuCommand ??= new MvxCommand(() => ToggleActionsMenu(false));

    /// <summary>
    /// Delete, remove and the two exchange commands call the server directly. Insert and change-cow
    /// open a pairing screen instead.
    /// </summary>
    public MvxAsyncCommand ActionDeleteCommand => _actionDeleteCommand ??= new MvxAsyncCommand(async () =>  await RunEntranceId(EntranceIdAction.EntranceIdDelete));
        
    public MvxAsyncCommand ActionInsertCommand => _actionInsertCommand ??= new MvxAsyncCommand(InsertCow);
        
    public MvxAsyncCommand ActionRemoveCommand => _actionRemoveCommand ??= new MvxAsyncCommand(async () => await RunEntranceId(EntranceIdAction.EntranceIdRemove));
        
    public MvxAsyncCommand ActionChangeCowCommand => _actionChangeCowCommand ??= new MvxAsyncCommand(ChangeCow);
        
    public MvxAsyncCommand ActionExchangeUpCommand => _actionExchangeUpCommand ??= new MvxAsyncCommand(async () => await RunEntranceId(EntranceIdAction.EntranceIdMoveUp));
        
    public MvxAsyncCommand ActionExchangeDownCommand => _actionExchangeDownCommand ??= new MvxAsyncCommand(async () =>  await RunEntranceId(EntranceIdAction.EntranceIdMoveDown));
        
    public MvxAsyncCommand ShowQuickSortCommand => _showQuickSortCommand ??= new MvxAsyncCommand(NavigateToQuickSort);

    public MvxAsyncCommand CloseCommand => _closeCommand ??= new MvxAsyncCommand(Close);
        
    /// <summary>
    /// Runs the command held by a tapped menu entry. The entry's command is one of the Action*
    /// commands above.
    /// </summary>
    public MvxCommand<MilkingEntranceIdActionViewModel> EntranceIdActionCommand => _entranceIdActionCommand ??= new MvxCommand<MilkingEntranceIdActionViewModel>(ExecuteEntranceIdAction);

    #endregion

    #region Initialization

    /// <summary>
    /// Sets the label to the off text before loading. If the point has no quick-sort action, the
    /// setter never runs and the label stays off.
    /// </summary>
    public override async Task Initialize()
    {
        await base.Initialize();

        QuickSortLabel = TextSource[TextTokens.MilkingPoint_QuickSortOff];
        await InitializeMilkingPoint();
    }

    /// <summary>
    /// Each entry pairs an action type with its text, icon name and command. Their order here does
    /// not set the menu order; FillAvailableActions keeps the server's order.
    /// </summary>
    private void FillAvailableEntranceIdItems()
    {
        _availableEntranceIdItems = new List<MilkingEntranceIdActionViewModel>
        {
            new(MilkingPointActionType.EntranceIdDelete, TextSource[TextTokens.RunEntranceId_Delete], "remove", ActionDeleteCommand),
            new(MilkingPointActionType.EntranceIdInsert, TextSource[TextTokens.RunEntranceId_Insert], "check_filled", ActionInsertCommand),
            new(MilkingPointActionType.EntranceIdRemove, TextSource[TextTokens.RunEntranceId_Remove], "check_filled_crossed", ActionRemoveCommand),
            new(MilkingPointActionType.ChangeCow, TextSource[TextTokens.RunEntranceId_ChangeCow], "entrance_id", ActionChangeCowCommand),
            new(MilkingPointActionType.EntranceIdMoveDown, TextSource[TextTokens.RunEntranceId_ExchangeDown], "trend_decrease", ActionExchangeDownCommand),
            new(MilkingPointActionType.EntranceIdMoveUp, TextSource[TextTokens.RunEntranceId_ExchangeUp], "trend_increase", ActionExchangeUpCommand)
        };
    }

    /// <summary>
    /// Runs once from Initialize. The fill methods append without clearing, so a second call would
    /// duplicate rows.
    /// </summary>
    private async Task InitializeMilkingPoint()
    {
        var milkingPoint = await GetMilkingPointDetails();
        if (milkingPoint != null)
        {
            // The title is formatted with the milking point number. The failure branch formats the
            // same text with an empty string.
            Title = string.Format(TextSource[TextTokens.MilkingPoint_Title], milkingPoint.MPNumber);
            CowNumber = milkingPoint.AssignedNumber;
            MpNumber = milkingPoint.MPNumber;
            // Effects are filled before actions and quick sort. An unknown effect name throws here
            // and the rest of this method is skipped.
            FillMilkingEffects(milkingPoint.ActiveEffects);
            FillAvailableActions(milkingPoint.Actions);
            SetupMilkingPointQuickSort(milkingPoint);
            // AddEvent, RotaryBackGate, QuickSort and UndoQuickSort have no catalog entry. They
            // are read directly from the action list rather than through FillAvailableActions.
            IsAddEventOptionVisible = milkingPoint.Actions.Contains(MilkingPointActionType.AddEvent);
            IsBackGateEnabled = milkingPoint.Actions.Contains(MilkingPointActionType.RotaryBackGate);
            OnBackGateEnabledChanged?.Invoke();
        }
        else
        {
            Title = string.Format(TextSource[TextTokens.MilkingPoint_Title], string.Empty);
            CowNumber = CowInfoEmptyPlaceholder;
        }
    }

    private async Task<MilkingPointDetails> GetMilkingPointDetails()
    {
        // Both IDs come from the navigation parameter. This is called at start-up and again after
        // a pairing message.
        var milkingPointResult = await AppServices.DataService.GetMilkingPoint(NavigationParameter.Paramater.ParlorId, NavigationParameter.Paramater.MilkingPointId);
        if (milkingPointResult.SucessWithData)
        {
            return milkingPointResult.Data;
        }

        // On failure the user gets a generic error and the IDs are logged. The result's Data is
        // still returned, and callers rely on their own null checks.
        AppServices.NotifyUserProvider.ShowError(TextSource[TextTokens.General_Failed], TextSource[TextTokens.General_InternalServerError]);
        AppServices.LogService.Error("ERROR", $"Unable to get Milking Point details. " +
                                              $"Parlor ID: {NavigationParameter.Paramater.ParlorId}, " +
                                              $"Milking Point ID: {NavigationParameter.Paramater.MilkingPointId}");
        return milkingPointResult.Data;
    }

    /// <summary>
    /// The flag is cleared first so that assigning IsQuickSortEnabled below only sets the switch
    /// and label. Otherwise it would send the matching enable or disable request back to the
    /// server.
    /// </summary>
    private void SetupMilkingPointQuickSort(MilkingPointDetails milkingPoint)
    {
        _isQuickSortInitializationComplete = false;
        // The switch is shown when either quick-sort action is allowed. When UndoQuickSort is
        // allowed, the switch starts on. For example, actions [QuickSort] give visible and off,
        // and [UndoQuickSort] give visible and on.
        IsQuickSortVisible = milkingPoint.Actions.Contains(MilkingPointActionType.QuickSort) ||
                             milkingPoint.Actions.Contains(MilkingPointActionType.UndoQuickSort);
        
        if (!IsQuickSortVisible)
        {
            // With the switch hidden the flag is set at once. The setter is never called, so the
            // label keeps its off text.
            _isQuickSortInitializationComplete = true;
            return;
        }
        
        IsQuickSortEnabled = milkingPoint.Actions.Contains(MilkingPointActionType.UndoQuickSort);
        _isQuickSortInitializationComplete = true;
    }

    private void FillMilkingEffects(List<MilkingEffectType> milkingPointActiveEffects)
    {
        // Effects are dispatched by name to the list they belong to. If the same effect name
        // arrives twice, that list gets a second header.
        milkingPointActiveEffects.ForEach(effect =>
        {
            Action<List<MilkingEffectReason>> effectHandler = effect.Name switch
            {
                EffectOnStation.MilkingWithAlert => FillMilkingWithAlert,
                EffectOnStation.ManualMilking => FillManualMilking,
                EffectOnStation.DumpMilk => FillDumpMilk,
                EffectOnStation.PreventMilking => FillPreventMilking,
                _ => throw new InvalidOperationException()
            };

            effectHandler(effect.EffectReasons);
        });
    }

    private void FillMilkingWithAlert(List<MilkingEffectReason> milkingEffectReasons)
    {
        var headerViewModel = new MilkingEffectReasonHeaderViewModel(TextSource[TextTokens.MilkingPoint_MilkingWithAlert], "milking_with_alert");
        MilkingWithAlertReasons.Add(headerViewModel);
        FillChildrenItems(milkingEffectReasons, MilkingWithAlertReasons);
    }
    
    private void FillDumpMilk(List<MilkingEffectReason> milkingEffectReasons)
    {
        var headerViewModel = new MilkingEffectReasonHeaderViewModel(TextSource[TextTokens.MilkingPoint_DumpMilk], "dump_milk");
        DumpMilkReasons.Add(headerViewModel);
        FillChildrenItems(milkingEffectReasons, DumpMilkReasons);
    }
    
    private void FillManualMilking(List<MilkingEffectReason> milkingEffectReasons)
    {
        var headerViewModel = new MilkingEffectReasonHeaderViewModel(TextSource[TextTokens.MilkingPoint_ManualMilking], "milk_manual");
        ManualMilkingReasons.Add(headerViewModel);
        FillChildrenItems(milkingEffectReasons, ManualMilkingReasons);
    }
    
    private void FillPreventMilking(List<MilkingEffectReason> milkingEffectReasons)
    {
        // Only the prevent-milking header carries a second icon and a command, letting the user
        // turn the effect off from the header row.
        var headerViewModel = new MilkingEffectReasonHeaderViewModel(TextSource[TextTokens.MilkingPoint_PreventMilking], "prevent_milk_enable", "stop", DisablePreventMilkingCommand);
        PreventMilkingReasons.Add(headerViewModel);
        FillChildrenItems(milkingEffectReasons, PreventMilkingReasons);
    }

    /// <summary>
    /// Adds one item row per reason, after the header, using the reason's display text. An empty
    /// reason list leaves only the header.
    /// </summary>
    private void FillChildrenItems(List<MilkingEffectReason> milkingEffectReasons, MvxObservableCollection<MilkingEffectReasonViewModel> reasonsItemsCollection)
    {
        var effects = milkingEffectReasons.Select(i => new MilkingEffectReasonItemViewModel(i.Name.DisplayValue)).ToList();
        reasonsItemsCollection.AddRange(effects);
    }

    /// <summary>
    /// Keeps the server's order and drops any action type with no catalog entry. For example,
    /// [AddEvent, EntranceIdMoveUp, EntranceIdDelete] gives menu entries MoveUp then Delete, with
    /// HasEntranceIdActions true. A duplicated type adds the same view-model instance twice.
    /// </summary>
    private void FillAvailableActions(List<MilkingPointActionType> milkingPointActions)
    {
        var actionsList = new List<MilkingEntranceIdActionViewModel>();
        milkingPointActions.ForEach(action =>
        {
            var entranceIdAction = _availableEntranceIdItems.FirstOrDefault(i => i.ActionType == action);
            if (entranceIdAction != null)
            {
                actionsList.Add(entranceIdAction);
            }
        });

        HasEntranceIdActions = actionsList.Any();
        // The actions button starts visible only when there is something to put in the menu.
        IsActionsButtonVisible = HasEntranceIdActions;
        EntranceIdActions.AddRange(actionsList);
    }

    #endregion

    #region Commands Methods

    /// <summary>
    /// Returns quietly when the cow cannot be matched to an entity or no General event is offered.
    /// A failed events request also returns without a message.
    /// </summary>
    private async Task OpenGeneralEvent()
    {
        var animalId = await GetAssignedAnimalId();
        if (animalId == null)
        {
            return;
        }
        
        var availableEventsResult = await AppServices.DataService.GetAvailableEvents(animalId.Value);
        if (availableEventsResult.SucessWithData)
        {
            var availableEvent = availableEventsResult.Data.Result.FirstOrDefault(e => e.Type == EventType.General);
            if (availableEvent == null)
            {
                return;
            }
            // The event model is filled with the cow's ID and shown number and hides the date. It
            // is sent to the event screen as JSON in the navigation parameters.
            var eventActionModel = EventsHelper.GetEventActionModel(availableEvent);
            eventActionModel.EntityId = animalId.Value;
            eventActionModel.EntityName = CowNumber;
            eventActionModel.IsDateHidden = true;
            var navigationParams = new InitParamsWithType<ClientNavigation> { JsonParams = JsonConvert.SerializeObject(eventActionModel) };
            var result = await AppServices.NavigationService.NavigateToView<InitParamsWithType<ClientNavigation>, ActionResult>(eventActionModel.ViewModelType, navigationParams);
            // Only an explicit Successful result shows the toast. Cancelling or any other result
            // shows nothing.
            if (result == ActionResult.Successful)
            {
                _notifyUserProvider.ShowDone(TextSource[TextTokens.General_SuccessToast], "succeeded", "#1999D6");
            }
        }
    }

    /// <summary>
    /// Success and failure are judged only by HasError. The screen stays open either way.
    /// </summary>
    private async Task ChangeBackGate(RotaryBackGateState state)
    {
        var rotaryBackGateState = new RotaryBackGateStateModel { State = state };
        var result = await AppServices.DataService.RotaryBackGateState(NavigationParameter.Paramater.ParlorId, NavigationParameter.Paramater.MilkingPointId, rotaryBackGateState);
        if (!result.HasError)
        {
            _notifyUserProvider.ShowDone(TextSource[TextTokens.General_SuccessToast], "succeeded", "#1999D6");
        }
        else
        {
            _notifyUserProvider.ShowError(TextSource[TextTokens.General_Failed], TextSource[TextTokens.General_InternalServerError]);
        }
    }
    
    /// <summary>
    /// On success the screen is closed, because the prevent-milking rows it shows no longer match
    /// the server. On error it stays open and shows a message.
    /// </summary>
    private async Task DisablePreventMilking()
    {
        var result = await AppServices.DataService.DisablePreventMilking(NavigationParameter.Paramater.ParlorId, NavigationParameter.Paramater.MilkingPointId);
        if (!result.HasError)
        {
            _notifyUserProvider.ShowDone(TextSource[TextTokens.General_SuccessToast], "succeeded", "#1999D6");
            await AppServices.NavigationService.CloseViewModel(this);
        }
        else
        {
            _notifyUserProvider.ShowError(TextSource[TextTokens.General_Failed], TextSource[TextTokens.General_InternalServerError]);
        }
    }
    
    /// <summary>
    /// The menu and the button are never shown together. For example, opening gives menu true and
    /// button false. Closing with no entrance-ID actions gives menu false and button false.
    /// </summary>
    private void ToggleActionsMenu(bool isVisible)
    {
        IsActionsMenuVisible = isVisible;
        IsActionsButtonVisible = !isVisible && HasEntranceIdActions;
    }
    
    /// <summary>
    /// On success the menu is closed and the screen is dismissed. A failed request leaves both as
    /// they are and shows no message.
    /// </summary>
    private async Task RunEntranceId(EntranceIdAction action)
    {
        var entranceIdRequest = new EntranceIdActionModel { Action = action };
        var result = await AppServices.DataService.RunEntranceId(NavigationParameter.Paramater.ParlorId, NavigationParameter.Paramater.MilkingPointId, entranceIdRequest);
        if (!result.HasError)
        {
            ToggleActionsMenu(false);
            await AppServices.NavigationService.CloseViewModel(this);
        }
    }

    private void ExecuteEntranceIdAction(MilkingEntranceIdActionViewModel entranceIdViewModel)
    {
        // A null entry or an entry without a command is ignored.
        entranceIdViewModel?.Command?.Execute();
    }
    
    private Task InsertCow()
    {
        // The subscription is made before navigating, so the pairing screen's message cannot
        // arrive before there is a handler for it.
        SubscribeToNewMilkingPointPairMessage();
        return AppServices.NavigationService.NavigateToView<MilkingPointNavigationParams>(ViewModelType.AddMilkingPointPairViewModel,new MilkingPointNavigationParams{
            ParlorId = NavigationParameter.Paramater.ParlorId,
            MilkingPointId = NavigationParameter.Paramater.MilkingPointId,
            MilkingPointAddress = MpNumber,
            IsFromInsertAction = true
        });
    }
    
    private Task ChangeCow()
    {
        SubscribeToNewMilkingPointPairMessage();
        return AppServices.NavigationService.NavigateToView<MilkingPointNavigationParams>(ViewModelType.AddMilkingPointPairViewModel,new MilkingPointNavigationParams{
            MilkingPointId = NavigationParameter.Paramater.MilkingPointId,
            ParlorId = NavigationParameter.Paramater.ParlorId,
            MilkingPointAddress = MpNumber});
    }

    private async Task NavigateToQuickSort()
    {
        await AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel);
    }
    
    private async Task Close()
    {
        await AppServices.NavigationService.CloseViewModel(this);
    }
    
    /// <summary>
    /// Async void because it is called from a property setter. IsQuickSortOperationRunning is true
    /// only while the toggle command runs, so the view can show progress.
    /// </summary>
    private async void HandleQuickSortStatusChange()
    {
        if (!_isQuickSortInitializationComplete)
        {
            return;
        }

        IsQuickSortOperationRunning = true;
        // By now IsQuickSortEnabled already holds the new value. ChangeQuickSortState reads it to
        // choose between enable and disable.
        await ToggleQuickSortCommand.ExecuteAsync();
        IsQuickSortOperationRunning = false;
    }
    
    private async Task ToggleQuickSort()
    {
        // Null-conditional reads give null instead of throwing when navigation parameters are
        // missing. The method then returns without a request.
        var parlorIdForQuickSort = NavigationParameter?.Paramater?.ParlorId;
        var animalId = await GetAssignedAnimalId();
        
        if (animalId == null || parlorIdForQuickSort == null)
        {
            return;
        }

        await ChangeQuickSortState(parlorIdForQuickSort.Value, animalId.Value);
    }
    
    /// <summary>
    /// Enables quick sort for the cow when the switch is on and disables it when off. An exception
    /// is logged without calling HandleQuickSortResult, so the switch keeps its new position.
    /// </summary>
    private async Task ChangeQuickSortState(int parlorId, int animalId)
    {
        try
        {
            IWebResult quickSortResult;

            if (IsQuickSortEnabled)
            {
                quickSortResult = await AppServices.DataService.EnableQuickSort(parlorId, new QuickSortModel(){AnimalId = animalId});
            }
            else
            {
                quickSortResult = await AppServices.DataService.DisableQuickSort(parlorId, animalId, new QuickSortModel(){AnimalId = animalId});
            }

            HandleQuickSortResult(quickSortResult);
        }
        catch (Exception exception)
        {
            AppServices.LogService.HandleException(exception);
        }
    }

    private void HandleQuickSortResult(IWebResult quickSortResult)
    {
        // Anything other than HTTP 200 counts as failure, including a null result or no status
        // code. The switch is then flipped back to its previous position and an error is shown.
        if (quickSortResult?.StatusCode == null || quickSortResult.StatusCode != HttpStatusCode.OK)
        {
            IsQuickSortEnabled = !IsQuickSortEnabled;
            _notifyUserProvider.ShowError(TextSource[TextTokens.General_Failed], TextSource[TextTokens.General_InternalServerError]);
            return;
        }

        _notifyUserProvider.ShowDone();
    }


    #endregion

    #region New Milking Point Pair

    private void SubscribeToNewMilkingPointPairMessage()
    {
        if (_addMilkingPointPairMessageToken != null)
        {
            return;
        }
        // The handler runs on the main thread because it sets bound properties.
        _addMilkingPointPairMessageToken = AppServices.MvxMessenger.SubscribeOnMainThread<AddNewMilkingPointPairMessage>(OnAddMilkingPointPairTokenMessage);
    }

    /// <summary>
    /// Async void as a messenger callback. It unsubscribes first so each navigation handles one
    /// message. It then blanks the cow number while the details are reloaded.
    /// </summary>
    private async void OnAddMilkingPointPairTokenMessage(AddNewMilkingPointPairMessage message)
    {
        UnsubscribeToNewMilkingPointPairMessage();
        CowNumber = string.Empty;

        var milkingPoint = await GetMilkingPointDetails();
        // Falls back to the placeholder when the reload fails or returns no details.
        CowNumber = milkingPoint?.AssignedNumber ?? CowInfoEmptyPlaceholder;
    }

    /// <summary>
    /// Safe to call when nothing is subscribed. Both the message handler and ViewDestroy call it.
    /// </summary>
    private void UnsubscribeToNewMilkingPointPairMessage()
    {
        if (_addMilkingPointPairMessageToken == null)
        {
            return;
        }
        AppServices.MvxMessenger.Unsubscribe<AddNewMilkingPointPairMessage>(_addMilkingPointPairMessageToken);
        _addMilkingPointPairMessageToken = null;
    }

    #endregion

    #region Utils
    
    /// <summary>
    /// Resolves the shown cow number to an entity id by an exact match on the entity names, so a
    /// cow number such as "12" does not match "112". The result is null when CowNumber is empty,
    /// when the search fails or when nothing matches. The search request is sent before CowNumber
    /// is checked.
    /// </summary>
    private async Task<int?> GetAssignedAnimalId()
    {
        var searchEntitiesResponse = await AppServices.DataService.GetSearchEntities();
        if (string.IsNullOrEmpty(CowNumber) || !searchEntitiesResponse.SucessWithData)
        {
            return null;
        }
        // The comparison is case-sensitive here, and the first entity named by the number is used.
        var searchEntity = searchEntitiesResponse.Data.Result.FirstOrDefault(i => i.EntityName.DisplayValue == CowNumber);
        return searchEntity?.EntityId;
    }
    
    #endregion

    /// <summary>
    /// Drops any pending pairing subscription so no message can update this view model after its
    /// view is gone.
    /// </summary>
    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        UnsubscribeToNewMilkingPointPairMessage();
    }
}
