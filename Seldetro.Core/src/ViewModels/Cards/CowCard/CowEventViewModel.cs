/*
 * Shows an animal's events and breeding timeline on the cow card and offers the actions the server
 * allows for that animal. GetCowEvents loads events and timeline concurrently, wraps each event,
 * flags the first event of each calendar day and tracks whether a culling event exists. Choosing
 * an action stamps it with the card's entity identity, serializes it and navigates to the view it
 * names. Before that navigation a one-shot RefreshMessage subscription is made; the first message
 * drops the subscription and, when asked to, triggers RefreshEvents.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Timeline;
using Seldetro.Core.Models.Timeline.Wrappers;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;

namespace Seldetro.Core.ViewModels.Cards.CowCard
{
    [Versioning(ViewModelType.CowEventViewModel, "1.0")]
    public class CowEventViewModel : BaseViewModel<InitParams>, IViewModelWithDialog
    {
        /// <summary>
        /// Keys are the date part of each event's start time; the first wrapper stored for a date
        /// gets IsFirst, so it must be cleared before each reload and filled in display order.
        /// </summary>
        readonly Dictionary<DateTime, List<EventWrapperViewModel>> _startTimeDic;
        /// <summary>
        /// Non-null only while waiting for one RefreshMessage after navigating to an action view.
        /// </summary>
        MvxSubscriptionToken _refreshMessageToken;
        readonly CowCardViewModel _cowCardViewModel;
        /// <summary>
        /// Cleared in OnNavigateFrom, so no dialog survives leaving the view.
        /// </summary>
        IDialogViewModel _currentDialogViewModel;

        public CowEventViewModel(CowCardViewModel cowCardViewModel)
        {
            _cowCardViewModel = cowCardViewModel;
            _startTimeDic = new Dictionary<DateTime, List<EventWrapperViewModel>>();
            CowEvents = new ObservableCollection<EventWrapperViewModel>();
            EventActionList = new List<EventActionModel>();
            ServerAllowedEvents = new List<AvailableEventsModel>();
        }

        public bool FromPresenter { get; }

        public List<AvailableEventsModel> ServerAllowedEvents { get; private set; }

        public bool IgnoreOpenActionList { get; set; }

        public string AnimalId { get; set; }

        public IDialogViewModel CurrentDialogViewModel
        {
            get => _currentDialogViewModel;
            set => SetProperty(ref _currentDialogViewModel, value);
        }

        ObservableCollection<EventWrapperViewModel> _cowEvents;
        public ObservableCollection<EventWrapperViewModel> CowEvents
        {
            get { return _cowEvents; }
            // Unlike SetProperty, this setter and the similar ones below raise PropertyChanged
            // even when the value is unchanged, so repeatedly assigning true to ReloadData still
            // notifies the view.
            set
            { 
                _cowEvents = value;
                RaisePropertyChanged(nameof(CowEvents));
            }
        }

        bool _reloadTimeline;
        public bool ReloadData
        {
            get { return _reloadTimeline; }
            set
            {
                _reloadTimeline = value;
                RaisePropertyChanged(nameof(ReloadData));
            }
        }

        TimelineWrapper _timeline;
        public TimelineWrapper Timeline
        {
            get { return _timeline; }
            set
            {
                _timeline = value;
                RaisePropertyChanged(nameof(Timeline));
            }
        }

        List<EventActionModel> _eventActionList;
        public List<EventActionModel> EventActionList
        {
            get { return _eventActionList; }
            set
            {
                _eventActionList = value;
                RaisePropertyChanged(nameof(EventActionList));
            }
        }

        ICommand _selectedActionCommand;
        public ICommand SelectedActionCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                _selectedActionCommand = _selectedActionCommand ?? new MvxAsyncCommand<EventActionModel>(OnSelectedActionCommand);
                return _selectedActionCommand;
            }
        }

        async Task OnSelectedActionCommand(EventActionModel action)
        {
            // A null selection is ignored, and no subscription or navigation happens.
            if(action is null)
            {
                return;
            }

            // The target view gets the animal's identity only through these fields inside the
            // serialized JSON.
            action.EntityId = _cowCardViewModel.EntityId;
            action.EntityName = _cowCardViewModel.EntityName;
            action.EntityType = _cowCardViewModel.EntityType;

            var initParams = new InitParamsWithType<ClientNavigation>
            {
                JsonParams = JsonConvert.SerializeObject(action)
            };

            // Subscribing before navigation means a RefreshMessage sent by the target view is not
            // missed; a second selection reuses the existing subscription.
            RegisterRefreshMessage();
            await AppServices.NavigationService.NavigateToView(action.ViewModelType, initParams);
        }

        bool _isActionListOpen;
        public bool IsActionListOpen
        {
            get => _isActionListOpen;
            set
            {
                _isActionListOpen = value;
                RaisePropertyChanged(nameof(IsActionListOpen));
            }
        }

        bool _actionListButtonVisible;
        public bool ActionListButtonVisible
        {
            get => _actionListButtonVisible;
            set => SetProperty(ref _actionListButtonVisible, value);
        }

        ICommand _openActionListCommand;
        public ICommand OpenActionListCommand
        {
            get
            {
                _openActionListCommand = _openActionListCommand ?? new MvxAsyncCommand(OnOpenActionListCommand);
                return _openActionListCommand;
            }
        }

        async Task OnOpenActionListCommand()
        {
            try
            {
                // The first run sets this public flag and nothing in this class clears it, so
                // later calls return at once unless other code resets it.
                if (IgnoreOpenActionList)
                {
                    return;
                }
                IsLoading = true;
                IgnoreOpenActionList = true;
                // Allowed events are fetched only when opening the list, not when closing it.
                if (!IsActionListOpen)
                {
                    await SetAllowedEvents();
                }

                IsActionListOpen = !IsActionListOpen;
            }
            finally
            {
                IsLoading = false;
            }
        }
        /// <summary>
        /// Example: events starting at 09:00 and 14:00 on one day and at 08:00 the next day leave
        /// IsFirst set on the first and third wrappers only.
        /// </summary>
        private void AddDisplayStartTime(EventWrapperViewModel eventWrapper)
        {
            var startDate = eventWrapper.EventModel.StartDateTime.Date;
            if (_startTimeDic.ContainsKey(startDate))
            {
                _startTimeDic[startDate].Add(eventWrapper);
                return;
            }
            eventWrapper.IsFirst = true;
            _startTimeDic.Add(startDate,  new List<EventWrapperViewModel> { eventWrapper });
        }

        public async Task RefreshEvents()
        {
            try
            {
                // Shown before any reloading starts, not after it completes.
                AppServices.NotifyUserProvider.ShowDone();

                IsLoading = true;

                // Only under the Coexist package is the card's entity info reloaded before the
                // events.
                if (AppServices?.BizModelRepository?.ApplicationPackage == ApplicationPackage.Coexist)
                {
                    await _cowCardViewModel.GetEntityInfo();
                }

                // With register true, a network error during this reload registers GetCowEvents as
                // the retry.
                await GetCowEvents(true);

                ReloadData = true;
            }
            finally
            {
                IsLoading = false;
            }
        }

        public async Task SetAllowedEvents()
        {
            // Hidden first, so it stays hidden for view-only users and when the request fails or
            // returns no data.
            ActionListButtonVisible = false;
            if (IsViewOnlyUser)
            {
                return;
            }

            var allowedEventsResult = await AppServices.DataService.GetAvailableEvents(_cowCardViewModel.EntityId);
            if (!allowedEventsResult.HasError && allowedEventsResult.HasData)
            {
                ServerAllowedEvents = allowedEventsResult.Data.Result;
                var availableActions = await EventsHelper.GetAllowedEventAction(ServerAllowedEvents);
                // A null result from the helper becomes an empty list; the actions are sorted by
                // event name.
                EventActionList = (availableActions ?? new List<EventActionModel>()).OrderBy(e => e.EventName).ToList();
                ReloadData = true;
                ActionListButtonVisible = EventActionList.Any();
            }
        }

        public async Task InitEventstData()
        {
            // Allowed actions are loaded before the events, and this first event load skips
            // network-error registration.
            await SetAllowedEvents();
            await GetCowEvents(false);
            ReloadData = true;
            IsActionListOpen = false;
        }

        public async Task GetCowEvents(bool register = true)
        {
            try
            {
                IsLoading = true;

                if (register)
                {
                    // The retry callback calls GetCowEvents with its default, so a retry registers
                    // again; the registration is removed in the finally block.
                    RegisterForNetWorkError(() => GetCowEvents());
                }

                // Everything is cleared before loading, so a failure leaves an empty list and a
                // null Timeline.
                _startTimeDic.Clear();

                CowEvents.Clear();
                Timeline = null;

                var resCowEventTask = AppServices.DataService.GetCowEvents(_cowCardViewModel.EntityId);
                var resTimelineTask = GetAnimalTimeline();

                await Task.WhenAll(resCowEventTask, resTimelineTask);

                // GetAnimalTimeline returns null unless the breeding timeline came back with data
                // and no error.
                if (resTimelineTask.Result.IsNotNull())
                {
                    Timeline = TimelineHelper.Instance.GetTimelineWrapper(resTimelineTask.Result);
                }

                // Events and the cached name are updated only for a successful response with data.
                if (resCowEventTask.Result.SucessWithData)
                {
                    await SetupCowEvents(resCowEventTask.Result.Data);
                    await SetupEntityName();
                }
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                if(register)
                {
                    UnRegisterForNetWorkError();
                }

                IsLoading = false;
            }
        }

        public override void OnNavigateFrom()
        {
            CurrentDialogViewModel = null;
            if(IsActionListOpen)
            {
                IsActionListOpen = false;
            }
            base.OnNavigateFrom();
        }

        async Task<ITimelineResult> GetAnimalTimeline()
        {
            ITimelineResult timelineResult = null;
            var getAnimalBreedingTimelineAsync = await AppServices.DataService.GetAnimalTimelineBreeding(_cowCardViewModel.EntityId);
            if(getAnimalBreedingTimelineAsync.HasData && !getAnimalBreedingTimelineAsync.HasError)
            {
                timelineResult = getAnimalBreedingTimelineAsync.Data;
            }

            return timelineResult;
        }

        /// <summary>
        /// Once set true it is never reset here, so a reload keeps it true.
        /// </summary>
        bool _isCulled;
        public bool IsCulled
        {
            get => _isCulled;
            set
            {
                _isCulled = value;
                RaisePropertyChanged(nameof(IsCulled));
            }
        }

        async Task SetupCowEvents(CowEventsResult cowEventsResult)
        {
            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();
            var eventsList = await cowEventsResult.GetEventsAsync();
            var observableEvents = new ObservableCollection<EventWrapperViewModel>();
            foreach (var eventModel in eventsList)
            {

                // Stops checking after the first culling event, so one culling event anywhere
                // marks the animal as culled.
                if (!IsCulled)
                {
                    IsCulled = eventModel.Type == EventType.Culling;
                }

                var wrapper = new EventWrapperViewModel(eventModel, this)
                {
                    RefreshAction = async () => await RefreshEvents(),
                    IsFinishingEvent = _cowCardViewModel.IsFinishingEntity
                };
                // Must run in list order, since the first wrapper seen for a date is the one
                // flagged.
                AddDisplayStartTime(wrapper);
                observableEvents.Add(wrapper);
            }
            // The bound collection is replaced once, not filled item by item, so the view gets a
            // single change notification.
            CowEvents = observableEvents;
        }

        async Task SetupEntityName()
        {
            // The name is cached only when the card has entity info and its status differs from
            // the timeline's lactation status; a null Timeline counts as differing whenever that
            // status is non-null.
            if (_cowCardViewModel.EntityInfo != null && Timeline?.LactationStatus != _cowCardViewModel.EntityInfo?.Status)
            {
                await AppServices.CacheService.SetEntityName(_cowCardViewModel.EntityId, _cowCardViewModel.EntityInfo.AnimalName);
            }
        }

        void RegisterRefreshMessage()
        {
            if (_refreshMessageToken != null)
            {
                return;
            }

            _refreshMessageToken = AppServices.MvxMessenger.SubscribeOnMainThread<RefreshMessage>(r => OnRefreshMessage(r.ToRefresh));
        }

        void OnRefreshMessage(bool toRefresh)
        {
            if (_refreshMessageToken is null)
            {
                return;
            }

            // The subscription is dropped on the first message whatever its flag, so each
            // navigation yields at most one refresh.
            AppServices.MvxMessenger.Unsubscribe<RefreshMessage>(_refreshMessageToken);
            _refreshMessageToken = null;

            if (toRefresh)
            {
                RefreshEvents().SafeFireAndForget();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // With FromPresenter set, the collections are left as they are.
            if (FromPresenter)
            {
                return;
            }
            CowEvents.Clear();
            EventActionList.Clear();
        }
    }
}
