/*
 * Backs one row of a cow's event list. The constructor starts Initialize, which reflects over the
 * event model's properties marked with DispalyEventAttribute. From them it builds the expandable
 * details list, the default key and value shown on the row, the date strings and the title. Delete
 * asks for confirmation through the parent's dialog slot. Stop ends do-not-breed events, and Edit
 * opens the breeding action screen after a one-shot RefreshMessage subscription. After a
 * successful change the row calls RefreshAction, which its owner supplies. VisibleButtonsCount
 * drives the button separators and whether the row can expand.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels.General;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Models.NavigationsArgs;

namespace Seldetro.Core.ViewModels.Cards.CowCard {
    [Versioning(ViewModelType.EventWrapperViewModel)]
    public sealed class EventWrapperViewModel : BaseViewModel<InitParams> {
        #region Private Fields

        /// <summary>
        /// Owner of the dialog slot. Delete puts a yes/no dialog into its CurrentDialogViewModel,
        /// and either answer sets it back to null.
        /// </summary>
        private readonly IViewModelWithDialog _dialogParent;
        /// <summary>
        /// Non-null exactly while a RefreshMessage subscription is active; it is used to prevent
        /// double subscription.
        /// </summary>
        private MvxSubscriptionToken _refreshMessageToken;
        private EventType _modelType;
        private string _startDate;
        private string _reportingDateTime;
        private BaseEventModel _eventModel;
        private List<EventDetailsItem> _eventDetails;
        private string _updateName;
        private bool _isDetailsExpended;
        private int _trianglePosition;
        private ICommand _deleteCommand;
        private ICommand _editCommand;
        private ICommand _stopCommand;
        private int _cowId;
        private string _defaultDispalyKey;
        private string _defaultDispalyValue;
        private string _iconName;
        private bool _isFirst;
        private bool _canExpend;
        private bool _hideBottom;

        #endregion

        #region Public Properties

        public EventType ModelType {
            get => _modelType;
            set => SetProperty(ref _modelType, value);
        }
        public string StartDate {
            get => _startDate;
            set => SetProperty(ref _startDate, value);
        }
        public string ReportingDateTime {
            get => _reportingDateTime;
            set => SetProperty(ref _reportingDateTime, value);
        }
        /// <summary>
        /// Replacing the event also raises VisibleButtonsCount, because the count depends on the
        /// model's Deletable, Editable and active state.
        /// </summary>
        public BaseEventModel EventModel {
            get { return _eventModel; }
            set {
                _eventModel = value;
                RaisePropertyChanged("EventModel");
                RaisePropertyChanged("VisibleButtonsCount");
            }
        }
        /// <summary>
        /// The calving event whose newborns the row shows; null for other events.
        /// </summary>
        public CalvingEventModel CalvingEvent => EventModel as CalvingEventModel;
        public List<EventDetailsItem> EventDetails {
            get {
                return _eventDetails;
            }
            set {
                _eventDetails = value;
                RaisePropertyChanged("EventDetails");
            }
        }
        public string UpDateName {
            get => _updateName;
            set {
                _updateName = value;
                RaisePropertyChanged("UpDateName");
            }
        }
        public bool IsDetailsExpended {
            get => _isDetailsExpended;
            set {
                _isDetailsExpended = value;
                RaisePropertyChanged("IsDetailsExpended");
                // Analytics is tracked only when the row expands, not when it collapses.
                if (_isDetailsExpended) {
                    AppServices.AnalyticBizModelProvider.TrackEvent("event_more_info", EventModel.Type.ToString(), IsFinishingEvent);
                }
            }
        }
        public int TrianglePosition {
            get => _trianglePosition;
            set {
                _trianglePosition = value;
                RaisePropertyChanged("TrianglePosition");
            }
        }
        /// <summary>
        /// One is counted per available action: delete, stop (when IsActive) and edit. For example,
        /// a deletable, editable, inactive event gives 2. That shows the first separator but not
        /// the second.
        /// </summary>
        public int VisibleButtonsCount {
            get {
                var count = 0;
                if (EventModel.Deletable)
                    count++;
                if (IsActive)
                    count++;
                if (EventModel.Editable)
                    count++;
                return count;
            }
        }
        public bool ButtonSeparatorVisible => VisibleButtonsCount > 1;
        public bool ButtonSeparator2Visible => VisibleButtonsCount > 2;
        public ICommand DeleteCommand => _deleteCommand ??= new MvxCommand(OnDeleteCommand);
        public ICommand EditCommand => _editCommand ??= new MvxAsyncCommand(OnEditCommand);
        public ICommand StopCommand => _stopCommand ??= new MvxAsyncCommand(OnStopCommand);
        public int CowId {
            get {
                return _cowId;
            }
            set {
                _cowId = value;
                RaisePropertyChanged("CowId");
            }
        }
        public string DefaultDispalyKey {
            get => _defaultDispalyKey;
            set => SetProperty(ref _defaultDispalyKey, value);
        }
        public string DefaultDispalyValue {
            get => _defaultDispalyValue;
            set => SetProperty(ref _defaultDispalyValue, value);
        }
        public string IconName {
            get => _iconName;
            set => SetProperty(ref _iconName, value);
        }
        public bool IsFirst {
            get => _isFirst;
            set => SetProperty(ref _isFirst, value);
        }
        public bool CanExpend {
            get => _canExpend;
            set => SetProperty(ref _canExpend, value);
        }
        /// <summary>
        /// True only for DoNotBreed or PreventInsemination events whose model is a
        /// DoNotBreedEventModel with Active set. Any other type or model class yields false.
        /// </summary>
        public bool IsActive {
            get {
                if (_eventModel.Type != EventType.DoNotBreed &&
                   _eventModel.Type != EventType.PreventInsemination)
                    return false;
                if (!(_eventModel is DoNotBreedEventModel model))
                    return false;
                return model.Active;
            }
        }

        public bool HideBottom {
            get => _hideBottom;
            set => SetProperty(ref _hideBottom, value);
        }
        /// <summary>
        /// Holds the task started by the constructor, so callers can await completion of the
        /// details build or observe its failure.
        /// </summary>
        public Task AsyncInitializer { get; }
        public Action RefreshAction { get; set; }
        public bool IsFinishingEvent { get; set; }

        #endregion
        #region C'tor

        /// <summary>
        /// Icon and type are set right away. Initialize is started without being awaited, and its
        /// task is kept in AsyncInitializer.
        /// </summary>
        public EventWrapperViewModel(BaseEventModel eventModel, IViewModelWithDialog dialogParent) {
            _dialogParent = dialogParent;
            _eventModel = eventModel;
            IconName = EventsHelper.GetEventIcon(eventModel.Type);
            ModelType = eventModel.Type;
            AsyncInitializer = Initialize();
        }

        #endregion

        #region Delete

        private void OnDeleteCommand() {
            // Yes runs DeleteEvent, and No only empties the parent's dialog slot.
            _dialogParent.CurrentDialogViewModel = new YesNoDialogViewModel(DeleteEvent, ClearParentDialogModel) {
                DialogTitle = TextSource["DeleteEventDialog_Title"],
                DialogText = TextSource["DeleteEventDialog_Message"],
                YesButtonColor = "#1999D6",
                NoButtonColor = "#2978A0",
                DialogTextColor = "#1999D6"
            };
        }
        private async Task DeleteEvent() {
            try {
                // A delete already in progress makes further calls return at once.
                if (IsLoading)
                    return;
                IsLoading = true;
                var result = await AppServices.DataService.RemoveEvent(EventModel.AnimalId, EventModel.EventId);
                // The owner's refresh runs only on success; on failure the server's message is
                // shown with the general error title.
                if (!result.HasError)
                    RefreshAction?.Invoke();
                else
                    ErrorHelper.ShowCowError(result.ErrorMessage, TextSource["General_ErrorTitle"]);
                // The dialog is closed on both success and error before the analytic is sent; if
                // an exception occurs earlier, the catch only logs it.
                await ClearParentDialogModel();
                AppServices.AnalyticBizModelProvider.TrackEvent("cow_delete_event", EventModel.Type.ToString(), IsFinishingEvent);
            } catch (Exception e) {
                AppServices.LogService.HandleException(e);
            } finally {
                IsLoading = false;
            }
        }
        /// <summary>
        /// Returns a completed Task so it fits both the dialog's callback shape and the await in
        /// DeleteEvent.
        /// </summary>
        private Task ClearParentDialogModel() {
            _dialogParent.CurrentDialogViewModel = null;
            return Task.CompletedTask;
        }

        #endregion

        #region Edit

        private async Task OnEditCommand() {
            // Only these four breeding event types can be edited from the row; any other type is
            // logged and nothing happens.
            switch (EventModel.Type) {
                case EventType.Calving:
                case EventType.ServicesAndAbortion:
                case EventType.Insemination:
                case EventType.AutomaticNaturalBreeding:
                    await EditBreedingEvent(EventModel.Type);
                    break;
                default:
                    AppServices.LogService.LogInfoAndBreak($"{this} => OnEditCommand => Failed To Navigate With Type {EventModel.Type}");
                    break;
            }
        }
        private async Task EditBreedingEvent(EventType eventType) {
            // An action model is built as if the event type had been picked from the reproduction
            // category. It then carries the animal's name and id plus the whole existing event
            // serialized as JSON, and the result is serialized again as the navigation parameter.
            var item = EventsHelper.GetEventActionModel(new AvailableEventsModel() {
                Category = EventsCategories.ReproductionAndGeneral,
                IsEnabled = true,
                IsVisible = true,
                Type = eventType
            });
            item.EntityName = EventModel.AnimalName;
            item.EntityId = EventModel.AnimalId;
            item.EventModelJson = JsonConvert.SerializeObject(EventModel);
            var args = new InitParamsWithType<ClientNavigation> {
                JsonParams = JsonConvert.SerializeObject(item),
                Paramater = ClientNavigation.ReportsEvents
            };
            // The subscription is registered before navigating, so a RefreshMessage published
            // while the breeding screen is open is received.
            RegisterRefreshMessage();
            await AppServices.NavigationService.NavigateToView(ViewModelType.BreedingActionViewModel, args);
        }

        #endregion

        #region Stop

        private async Task OnStopCommand() {
            try {
                IsLoading = true;
                // For do-not-breed style events, the end date is set to now on the model itself
                // before the model is sent to the data service.
                if (EventModel.Type == EventType.DoNotBreed ||
                   EventModel.Type == EventType.PreventInsemination) {
                    var model = (DoNotBreedEventModel)EventModel;
                    model.EndDate = DateTime.Now;
                }
                var result = await AppServices.DataService.StopEvent(EventModel);
                // Refresh happens only when the call has no error and returns data. This method
                // has no catch, so exceptions escape to the command after finally resets
                // IsLoading.
                if (!result.HasError && result.HasData)
                    RefreshAction?.Invoke();
                AppServices.AnalyticBizModelProvider.TrackEvent("cow_stop_event", EventModel.Type.ToString(), IsFinishingEvent);
            } finally {
                IsLoading = false;
            }
        }

        #endregion
        #region Overrides

        public override async Task Initialize() {
            await GetEventActionList();
        }

        #endregion

        #region Set Event Action List
        /// <summary>
        /// The details list is replaced first, and the rest of the work runs on a thread-pool
        /// thread. Each public property of the concrete event type is checked, and every
        /// DispalyEventAttribute on a property with a non-null value adds output.
        /// </summary>
        private async Task GetEventActionList() {
            EventDetails = new List<EventDetailsItem>();
            await Task.Run(() => {
                var tranlateEventAction = "EventType";
                var type = _eventModel.GetType();
                foreach (var p in type.GetProperties()) {
                    var attributes = p.GetCustomAttributes<DispalyEventAttribute>(true);
                    foreach (var attribute in attributes) {
                        if (attribute != null) {
                            var eventValue = p.GetValue(_eventModel, null);
                            if (eventValue != null) {
                                if (!string.IsNullOrEmpty(attribute.TranslateKey)) {
                                    // TranslateKey is a format string: {0} is replaced by the
                                    // property value, and the resulting key is looked up in
                                    // TextSource.
                                    var translateKey = string.Format(attribute.TranslateKey, eventValue);
                                    eventValue = TextSource[translateKey];
                                }
                                // Localization models are reduced to their display text before
                                // they are shown.
                                if (eventValue is Models.Reports.DynamicLocalizationModel localizationWithTranslation)
                                    eventValue = localizationWithTranslation.DisplayValue;

                                // For list properties, the first pair becomes the row's default
                                // key and value, and the remaining pairs become details. An empty
                                // list or a non-list value adds nothing. Either way, normal detail
                                // handling is skipped.
                                if (attribute.IsList) {
                                    if (eventValue is List<Models.Reports.DynamicLocalizationPairModel> listOfEventProps && listOfEventProps.Any()) {
                                        var eventItemModel = ConvertToEventDetailsItem(listOfEventProps.First());
                                        DefaultDispalyKey = eventItemModel.Name;
                                        DefaultDispalyValue = eventItemModel.Value;
                                        foreach (var prop in listOfEventProps.Skip(1))
                                            EventDetails.Add(ConvertToEventDetailsItem(prop));
                                    }
                                    continue;
                                } else if (attribute.IsDefault) {
                                    // Each default-marked property overwrites any earlier default,
                                    // so the last one found wins.
                                    DefaultDispalyKey = TextSource[attribute.DisplayKey];
                                    DefaultDispalyValue = eventValue?.ToString();
                                    continue;
                                }
                                var eventItem = new EventDetailsItem {
                                    Name = TextSource[attribute.DisplayKey],
                                    Value = eventValue?.ToString()
                                };
                                EventDetails.Add(eventItem);
                            }
                        }
                    }
                    // This runs after every property, inside the loop. If no default exists yet
                    // and the event may not be empty, days in lactation under the EventList_Dim
                    // label becomes the default. A default-marked property visited later still
                    // replaces this fallback.
                    if (string.IsNullOrEmpty(DefaultDispalyKey) && !EventModel.CanBeEmpty) {
                        DefaultDispalyKey = TextSource["EventList_Dim"];
                        DefaultDispalyValue = EventModel.DaysInLactation.ToString();
                    }
                }
                // The label is DIM when the lactation number is above zero and Age otherwise, but
                // DaysInLactation is the number shown in both cases, e.g. "date (label : 45)".
                var animalDisplayKey = EventModel.LactationNumber > 0 ? TextSource["EventList_Dim"] : TextSource["EventList_Age"];
                StartDate = AppServices.DateTimeProvider.GetDateFormatted(EventModel.StartDateTime) + " (" + animalDisplayKey + " : " + EventModel.DaysInLactation + ")";
                // Formatted with the current culture's short date pattern.
                ReportingDateTime = EventModel.ReportingDateTime.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
                // The title key combines the prefix with the enum name, e.g. EventType_Calving for
                // a calving event.
                Title = TextSource[string.Format("{0}_{1}", tranlateEventAction, EventModel.Type)];
                // View-only users can never expand a row. Other users can expand it when there is
                // at least one detail or one action button.
                CanExpend = !IsViewOnlyUser &&
                    (EventDetails.Count > 0 || VisibleButtonsCount > 0);
                // The bottom part is hidden when no default key was found, the DIM fallback
                // included.
                HideBottom = string.IsNullOrEmpty(DefaultDispalyKey);
                // Details were added to the existing list rather than set through the property, so
                // the change is announced explicitly here.
                RaisePropertyChanged(() => EventDetails);
            });
        }
        #endregion
        #region ReloadRefreshEventList

        private void RegisterRefreshMessage() {
            // At most one subscription exists at a time, so repeated edits do not stack handlers.
            if (_refreshMessageToken != null)
                return;
            // The handler runs on the main thread, so RefreshAction is invoked there.
            _refreshMessageToken = AppServices.MvxMessenger.SubscribeOnMainThread<RefreshMessage>(r => OnRefreshMessage(r.ToRefresh));
        }
        private void OnRefreshMessage(bool toRefresh) {
            // The subscription is one-shot: the first message unsubscribes and clears the token.
            // Refresh then happens only if the message asks for it.
            if (_refreshMessageToken == null)
                return;
            AppServices.MvxMessenger.Unsubscribe<RefreshMessage>(_refreshMessageToken);
            _refreshMessageToken = null;
            if (toRefresh)
                RefreshAction?.Invoke();
        }
        #endregion
        #region Helpers

        /// <summary>
        /// Both the name and the value use their DisplayValue text.
        /// </summary>
        private EventDetailsItem ConvertToEventDetailsItem(Models.Reports.DynamicLocalizationPairModel item) {
            return new EventDetailsItem() {
                Name = item.Name.DisplayValue,
                Value = item.Value.DisplayValue
            };
        }

        #endregion
    }
}
