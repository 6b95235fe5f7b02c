/*
 * Base view model for event-action screens. Initialize reads the navigation JSON into EventAction
 * and sets the date and time limits and starting values. Subclasses load metadata through
 * GetMetaData, which passes the result to their SetMetaData override, and on save they build an
 * event model and hand it to SendEventAction. SendEventAction creates or edits the event depending
 * on ViewMode and turns server failures into ErrorMessage through SetErrorMessage. On success it
 * publishes a RefreshMessage and closes the screen as Successful, while going back publishes the
 * same message and closes as Cancelled. Both paths share _needRefresh, which is false until a save
 * succeeds.
 */
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.Models.Errors;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Enums;
using Seldetro.Core.Messages;
using Seldetro.Core.Attributes;
using Seldetro.Core.Models.Events;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(viewModelType: ViewModelType.ActionBaseViewModel, version: "1.0")]
    public abstract class ActionBaseViewModel : BaseViewModel<InitParamsWithType<ClientNavigation>, ActionResult>
    {
        /// <summary>
        /// Set only in SendEventAction once a save gets through without errors; RaiseRefreshMessage
        /// carries it to listeners.
        /// </summary>
        private bool _needRefresh;
        /// <summary>
        /// Chooses between create and edit in SendEventAction; with any other value no request is
        /// made, yet the screen still closes as Successful with no refresh.
        /// </summary>
        protected ViewMode ViewMode;
        private EventActionModel _eventAction;
        private bool _isEventDateVisible;
        private TimeSpan _startTime;
        private DateTime _startDate;
        private DateTime? _maxDate;
        private DateTime? _minDate;
        private TimeSpan? _minTime;
        private TimeSpan? _maxTime;
        private ICommand _goBackCommand;
        private ICommand _saveCommand;
        private bool _hasError;
        private string _errorMessage;
        private bool _isSaveButtonEnabled;

        /// <summary>
        /// בודק האם האירוע הוא אירוע סגירה
        /// </summary>
        protected bool IsFinishingEntity { get; set; }

        /// <summary>
        /// Starts true; nothing in this class changes it.
        /// </summary>
        private bool _isEventDateEnabled = true;
        protected ActionBaseViewModel()
        {
            // Enabled by default; subclasses narrow this in their ValidSaveButton overrides.
            IsSaveButtonEnabled = true;
        }

        public EventActionModel EventAction
        {
            get => _eventAction;
            set => SetProperty(ref _eventAction, value);
        }

        public bool IsEventDateVisible
        {
            get => _isEventDateVisible;
            set => SetProperty(ref _isEventDateVisible, value);
        }

        public bool IsEventDateEnabled
        {
            get => _isEventDateEnabled;
            set => SetProperty(ref _isEventDateEnabled, value);
        }

        public virtual TimeSpan StartTime
        {
            get => _startTime;
            set => SetProperty(ref _startTime, value);
        }

        public virtual DateTime StartDate
        {
            get => _startDate;
            set => SetProperty(ref _startDate, value);
        }

        public DateTime? MaxDate
        {
            get => _maxDate;
            set => SetProperty(ref _maxDate, value);
        }

        public DateTime? MinDate
        {
            get => _minDate;
            set => SetProperty(ref _minDate, value);
        }

        public virtual TimeSpan? MinTime
        {
            get => _minTime;
            set => SetProperty(ref _minTime, value);
        }

        public TimeSpan? MaxTime
        {
            get => _maxTime;
            set => SetProperty(ref _maxTime, value);
        }

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        public ICommand GoBackCommand => _goBackCommand ?? (_goBackCommand = new MvxAsyncCommand(OnGoBackCommand));
        protected virtual async Task OnGoBackCommand()
        {
            // Published before closing, so listeners get the flag on cancel too.
            RaiseRefreshMessage();

            AppServices.ApplicationProvider.HideKeyBoard();
            await AppServices.NavigationService
                             .CloseViewModel<ActionBaseViewModel, ActionResult>(this, ActionResult.Cancelled);
        }

        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new MvxAsyncCommand(OnSaveCommand));

        /// <summary>
        /// The base supplies no task; each concrete action overrides this to build and send its
        /// event.
        /// </summary>
        protected virtual Task OnSaveCommand()
        {
            return null;
        }

        public bool HasError

        {
            get => _hasError;
            set => SetProperty(ref _hasError, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                SetProperty(ref _errorMessage, value);
                // HasError follows ErrorMessage: null or empty clears it, and any text sets it.
                HasError = !string.IsNullOrEmpty(_errorMessage);
            }
        }

        /// <summary>
        /// Filled by SetErrorMessage with the server failures, or with an empty list when none can
        /// be parsed.
        /// </summary>
        public List<ErrorModel> ErrorsList { get; set; }

        public bool IsSaveButtonEnabled
        {
            get =>_isSaveButtonEnabled;
            set => SetProperty(ref _isSaveButtonEnabled, value);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The date is shown unless the screen was opened from the reports screen; IsDateHidden
            // below can still hide it.
            IsEventDateVisible = NavigationParameter?.Paramater != ClientNavigation.ReportsEvents;

            // Missing parameters are deserialized from an empty string. Without AvailableEvents
            // the rest is skipped, leaving EventAction unset and the dates at their defaults.
            EventActionModel eventAction = JsonHelper.DeSerializerResponse<EventActionModel>(NavigationParameter?.JsonParams ?? string.Empty);
            if (eventAction?.AvailableEvents == null) return;

            EventAction = eventAction;

            // A hidden date takes today and the current time, ignoring any limits.
            if (eventAction.IsDateHidden)
            {
                IsEventDateVisible = false;
                StartDate = DateTime.Today.Date;
                StartTime = DateTime.Now.TimeOfDay;
            }
            else
            {
                MinDate = eventAction.AvailableEvents.MinDate;
                MaxDate = eventAction.AvailableEvents.MaxDate;

                if (eventAction.AvailableEvents.MinDate != null)
                {
                    // The time limits come from the time-of-day part of the date limits; for
                    // example, a MaxDate at 14:30 gives a MaxTime of 14:30.
                    MinTime = eventAction.AvailableEvents.MinDate.Value.TimeOfDay;
                }

                if (eventAction.AvailableEvents.MaxDate != null)
                {
                    MaxTime = eventAction.AvailableEvents.MaxDate.Value.TimeOfDay;
                }

                if (MaxTime != null)
                {
                    TimeSpan now = DateTime.Now.TimeOfDay;

                    // The current time is clamped to MaxTime: at 16:00 with MaxTime 14:30,
                    // StartTime becomes 14:30, while at 09:00 it stays 09:00. Only times of day
                    // are compared, and MinTime is not applied.
                    if (now > MaxTime.GetValueOrDefault())
                    {
                        StartTime = MaxTime.Value;
                    }
                    else
                    {
                        StartTime = DateTime.Now.TimeOfDay;
                    }
                }
                else
                {
                    StartTime = DateTime.Now.TimeOfDay;
                }

                if (MaxDate != null)
                {
                    // Today at midnight is compared with the full MaxDate including its time, so
                    // today is kept unless MaxDate falls on an earlier day. MinDate is not applied
                    // here.
                    if (DateTime.Today.Date > MaxDate)
                    {
                        StartDate = MaxDate.Value.Date;
                    }
                    else
                    {
                        StartDate = DateTime.Today.Date;
                    }
                }
                else
                {
                    StartDate = DateTime.Today.Date;
                }
            }
        }

        /// <summary>
        /// Sends the given event for EventAction's entity and returns the raw response. It returns
        /// null if no request was made or the request threw.
        /// </summary>
        protected async Task<WebResult<CreateCowEventResult>> SendEventAction(BaseEventModel eventModel)
        {
            WebResult<CreateCowEventResult> response = null;
            try
            {
                IsLoading = true;
                // Requires EventAction to have been set by Initialize; otherwise the exception is
                // logged by the catch below and null is returned.
                eventModel.AnimalId = EventAction.EntityId;

                if (ViewMode == ViewMode.New)
                {
                    // New events combine date and time, so StartDate at midnight plus 14:30 gives
                    // 14:30 on that day. Edits send StartDate alone, without StartTime.
                    eventModel.StartDateTime = StartDate.Add(StartTime);
                    response = await AppServices.DataService.CreateEvent(eventModel);
                }
                else if (ViewMode == ViewMode.Edit)
                {
                    eventModel.StartDateTime = StartDate;
                    response = await AppServices.DataService.EditEvent(eventModel.AnimalId, eventModel.EventId,
                        eventModel);
                }

                // A transport-level error is handled first. Otherwise, a result that reports
                // failure with at least one entry is serialized and parsed back by
                // SetErrorMessage.
                if (response != null && response.HasError)
                {
                    SetErrorMessage(response.ErrorMessage);
                }
                else
                {

                    if (response?.Data?.Result != null && !response.Data.Result.Succeeded && response.Data.Result.Failures.Any())
                    {
                        // SetErrorMessage reads the "Result" member of this JSON, which is why the
                        // whole Data object is serialized rather than Result alone.
                        string errorStr = JsonHelper.SerializeObject(response.Data);
                        SetErrorMessage(errorStr);
                    }
                    else
                    {

                        // A refresh is requested when the response has no data or its Result
                        // explicitly succeeded; a null response gives false.
                        _needRefresh = response != null &&
                                            (!response.HasData || response.Data.Result?.Succeeded == true);

                        RaiseRefreshMessage();

                        AppServices.ApplicationProvider.HideKeyBoard();
                        await AppServices
                            .NavigationService
                            .CloseViewModel<ActionBaseViewModel, ActionResult>(this, ActionResult.Successful);
                    }

                }

            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, and the method still returns whatever
                // response was assigned.
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                // Tracked in finally so that every attempt is counted, including failed and thrown
                // ones.
                AppServices.AnalyticBizModelProvider.TrackEvent(
                    action: "cow_add_event",
                    data: eventModel.Type.ToString(),
                    isCoexistEntity: IsFinishingEntity);

                IsLoading = false;
            }

            return response;
        }

        /// <summary>
        /// Loads metadata of type T for the entity and its current event type and passes it to
        /// SetMetaData; a server error passes default(T) instead.
        /// </summary>
        protected async Task GetMetaData<T>()
        {
            try
            {
                if (EventAction != null)
                {
                    IsLoading = true;

                    // Registers this method as the retry for network errors while the request
                    // runs; it is unregistered in finally.
                    RegisterForNetWorkError(GetMetaData<T>);

                    // Requires DataService to implement ICowCardApiService; otherwise the cast
                    // throws and the exception is logged.
                    WebResult<T> metaData = await ((ICowCardApiService)AppServices.DataService).GetEventMetaData<T>(EventAction.EntityId, EventAction.AvailableEvents.Type.ToString());

                    if (metaData.HasError)
                    {
                        SetMetaData(default(T));
                    }
                    else
                    {
                        SetMetaData(metaData.Data);
                    }
                }
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                UnRegisterForNetWorkError();

                IsLoading = false;
            }
        }

        /// <summary>
        /// Hook for subclasses; the base ignores the value.
        /// </summary>
        protected virtual void SetMetaData<T>(T res)
        {
        }

        protected virtual void ValidSaveButton()
        {
            IsSaveButtonEnabled = true;
        }


        protected void SetErrorMessage(string errorString)
        {
            try
            {
                AppServices.ApplicationProvider.HideKeyBoard();
                // Cleared first so that an exception while parsing leaves no stale message and
                // HasError is false.
                ErrorMessage = "";

                ErrorModelResult errorAsModel =
                    JsonHelper.DeSerializerResponse<ErrorModelResult>(errorString, "Result");

                List<ErrorModel> serverErrorModelResult = new List<ErrorModel>();
                ErrorTypes errorType = ErrorTypes.Null;

                if (errorAsModel?.Failures != null)
                {
                    serverErrorModelResult = errorAsModel.Failures;

                    // Only the first failure's Key chooses the translated message, and
                    // ErrorTypes.Null is translated when there are no failures. The full list is
                    // kept in ErrorsList.
                    foreach (ErrorModel errorModel in serverErrorModelResult)
                    {
                        errorType = errorModel.Key;
                        break;
                    }
                }

                ErrorsList = serverErrorModelResult;
                ErrorMessage = ErrorHelper.GetErrorTypeTranslation(errorType) + Environment.NewLine;
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
        }

        protected virtual void RaiseRefreshMessage()
        {
            // Publishes the current _needRefresh, which stays false until a save succeeds.
            AppServices.MvxMessenger.Publish(new RefreshMessage(this, _needRefresh));
        }

        public override void OnDestroy()
        {
            // Released before base teardown.
            EventAction = null;

            base.OnDestroy();
        }
    }
}
