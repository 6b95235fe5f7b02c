using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.GroupEvents;
using Seldetro.Core.Models.GroupEvents.Wrappers;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.WorkingList;
using Seldetro.Core.Models.WorkingList.Wrappers;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using MvvmCross.Commands;
using Seldetro.Core.Helpers;

namespace Seldetro.Core.ViewModels.GroupRoutineEvents
{
    /// <summary>
    /// Form for creating, editing or deleting one group routine event. The navigation parameter is
    /// a tuple of the event wrapper (null means a new event) and the metadata with event types and
    /// groups.
    /// </summary>
    [Versioning(ViewModelType.GroupRoutineEventsCreateViewModel, "1.0")]
    public class GroupRoutineEventsCreateViewModel : BaseViewModel<(GroupRoutineEventWrapper, GroupRoutineEventsMetadata)>, IHandleActionHeader
    {
        #region Fields

        private ViewMode _viewMode;
        private GroupRoutineEvent _model;
        private GroupRoutineEventsMetadata _metadataModel;
        private string _errorMessage;
        private bool _isNewItem;
        private DeleteDialogViewModel _deleteDialogViewModel;
        private SelectItemModel<GroupRoutineEventType> _eventTypeSelectedItem;
        private AutoCompleteSearchModel<LightGroupModel> _groupIdAutoCompleteSearchModel;
        private ObservableCollection<GroupItemWrapper<GroupRoutineEventsCreateViewModel>> _groupItems;
        private ObservableCollection<SelectItemModel<GroupRoutineEventType>> _eventTypesItemsSource;
        private TimeSpan? _selectedTime;

        private ICommand _closeCommand;
        private ICommand _applyCommand;
        private ICommand _deleteCommand;
        private ICommand _removeGroupCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Recomputed on every read, so each setter that feeds the apply check must raise ShowApply
        /// itself.
        /// </summary>
        public bool ShowApply => ValidOnApplyCommand();

        /// <summary>
        /// Gets or sets the error message when tried to perform action
        /// </summary>
        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        /// <summary>
        /// Gets or sets the a value indicating whether [is new item] is open
        /// </summary>
        public bool IsNewItem
        {
            get => _isNewItem;
            set
            {
                SetProperty(ref _isNewItem, value);
                // ShowDeleteButton is derived from IsNewItem, so it must be raised here or the
                // button keeps its old visibility.
                RaisePropertyChanged(nameof(ShowDeleteButton));
            }
        }

        /// <summary>
        /// Gets whether the the delete button should be visible.
        /// The delete button is visible if this is not a new event and the user is
        /// not in view-only mode.
        /// </summary>
        public bool ShowDeleteButton => !IsNewItem && !IsViewOnlyUser;

        /// <summary>
        /// Gets or sets the delete dialog view model.
        /// </summary>
        public DeleteDialogViewModel DeleteDialogViewModel 
        {
            get => _deleteDialogViewModel;
            set => SetProperty(ref _deleteDialogViewModel, value);
        }

        /// <summary>
        /// Gets or sets the selected Event type item
        /// </summary>
        public SelectItemModel<GroupRoutineEventType> EventTypeSelectedItem
        {
            get => _eventTypeSelectedItem;
            set
            {
                SetProperty(ref _eventTypeSelectedItem, value);
                RaisePropertyChanged(() => ShowApply);
            }
        }

        /// <summary>
        /// Gets or sets the group id autocomplete search model
        /// </summary>
        public AutoCompleteSearchModel<LightGroupModel> GroupIdAutoCompleteSearchModel
        {
            get => _groupIdAutoCompleteSearchModel;
            set => SetProperty(ref _groupIdAutoCompleteSearchModel, value);
        }

        /// <summary>
        /// Gets or sets available groups
        /// </summary>
        public ObservableCollection<GroupItemWrapper<GroupRoutineEventsCreateViewModel>> GroupItems
        {
            get => _groupItems;
            set => SetProperty(ref _groupItems, value);
        }

        /// <summary>
        /// Gets or sets the event types that appear in the selection list
        /// </summary>
        public ObservableCollection<SelectItemModel<GroupRoutineEventType>> EventTypesItemsSource
        {
            get => _eventTypesItemsSource;
            set => SetProperty(ref _eventTypesItemsSource, value);
        }

        /// <summary>
        /// Gets of sets the selected event time
        /// </summary>
        public TimeSpan? SelectedTime
        {
            get => _selectedTime;
            set
            {
                SetProperty(ref _selectedTime, value);
                RaisePropertyChanged(() => ShowApply);
            }
        }

        #region Commands

        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new MvxAsyncCommand(async () =>
                           await AppServices.NavigationService
                               .CloseViewModel<(GroupRoutineEventWrapper, GroupRoutineEventsMetadata)>(this)));
            }
        }

        /// <summary>
        /// Nothing here stops a second tap while a save is running; a second create request could
        /// go out before the first returns.
        /// </summary>
        public ICommand ApplyCommand => _applyCommand ?? (_applyCommand = new MvxAsyncCommand(OnApply));

        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new MvxCommand(OnDelete));

        public ICommand RemoveGroupCommand => _removeGroupCommand ?? (_removeGroupCommand = new MvxCommand<GroupItem>(OnRemoveGroup));

        #endregion

        #endregion

        #region Methods

        public async override Task Initialize()
        {
            await base.Initialize();
            // The mode chosen here decides in OnApply whether the event is created or edited; no
            // other mode ever reaches the server.
            var (routineWrapper, metadataModel) = NavigationParameter;
            _metadataModel = metadataModel;
            if (routineWrapper == null)
            {
                _viewMode = ViewMode.New;
                Title = TextSource[$"GroupRouitneEvent_NewTitle"];
                _model = new GroupRoutineEvent();
                IsNewItem = true;
            }
            else
            {
                _viewMode = ViewMode.Edit;
                Title = TextSource[$"GroupRouitneEvent_EditTitle"];
                _model = routineWrapper.GroupRoutine;
                // Set only in edit mode; a new event starts with no time, which keeps the apply
                // button hidden until one is picked.
                SelectedTime = _model.StartTime;
            }

            // Without metadata neither the event type list nor the group suggestions are built, so
            // EventTypeSelectedItem and GroupItems stay null and apply never shows.
            if (_metadataModel != null)
            {
                InitEventTypes(_metadataModel.EventTypes, _model?.GroupEventType);
                InitEffectiveGroups(_metadataModel.Groups, _model?.Groups);
            }
        }

        /// <summary>
        /// Initializes a collection for the event types that appears on the drop down
        /// </summary>
        /// <param name="eventTypes">The Event types that appear in the list</param>
        /// <param name="selectedGroupRoutine">The selected event type that initialy displayed</param>
        private void InitEventTypes(List<GroupRoutineEventType> eventTypes, GroupRoutineEventType? selectedGroupRoutine)
        {
            // A null type list still yields a one-entry list holding the placeholder.
            eventTypes = eventTypes ?? new List<GroupRoutineEventType>();
            var eventTypesDataSource = SearchHelper.GetSelectItemsSource(eventTypes, r => TextSource[$"Enums_{nameof(GroupRoutineEventType)}_{r}"]);
            // The placeholder uses None, which ValidOnApplyCommand treats as no type selected; it
            // must stay at index 0 so the fallback selection below picks it.
            eventTypesDataSource.Insert(0, new SelectItemModel<GroupRoutineEventType>
            {
                Model = GroupRoutineEventType.None,
                Caption = TextSource["EnterEvent"] + "..."
            });
            EventTypesItemsSource = new ObservableCollection<SelectItemModel<GroupRoutineEventType>>(eventTypesDataSource);
            // If the stored type is not in the metadata list, FirstOrDefault returns null; a null
            // selection is not equal to None, so it passes the type check in ValidOnApplyCommand.
            EventTypeSelectedItem = selectedGroupRoutine.HasValue ?
                EventTypesItemsSource.FirstOrDefault(p => p.Model == selectedGroupRoutine.Value) :
                EventTypesItemsSource.FirstOrDefault();
        }

        /// <summary>
        /// Initializes a collection of effective groups for the group ID autocomplete
        /// in searching for groups with a specific name
        /// </summary>
        /// <param name="groups">The list of all groups that can be selected</param>
        /// <param name="selectedGroups">The already selected groups</param>
        private void InitEffectiveGroups(List<LightGroupModel> groups, List<LightGroupModel> selectedGroups)
        {
            groups = groups ?? new List<LightGroupModel>();
            ObservableCollection<GroupItemWrapper<GroupRoutineEventsCreateViewModel>> observableCollection = new ObservableCollection<GroupItemWrapper<GroupRoutineEventsCreateViewModel>>();
            if (selectedGroups.IsNotNullOrEmpty())
            {
                foreach (LightGroupModel model in selectedGroups)
                {
                    GroupItem item = new GroupItem
                    {
                        Id = model.Id,
                        Name = model.Name,
                        EnableDelete = true
                    };
                    observableCollection.Add(new GroupItemWrapper<GroupRoutineEventsCreateViewModel>(item, this));
                }
            }
            // GroupItems must be set before the suggestions are built, because the filter reads it
            // to drop groups already chosen.
            GroupItems = observableCollection;
            GroupIdAutoCompleteSearchModel = new AutoCompleteSearchModel<LightGroupModel>(false)
            {
                Mode = SearchMode.StartWith,
                SuggestionsList = GetSuggestionsListFilter(groups)
            };
            // Picking a suggestion appends it, then rebuilds the suggestions from the full
            // metadata list so the added group no longer appears.
            GroupIdAutoCompleteSearchModel.SelectedItemChanged += delegate (SelectItemModel<LightGroupModel> item)
            {
                if (item != null)
                {
                    GroupItem item2 = new GroupItem
                    {
                        Id = item.Model.Id,
                        Name = item.Model.Name,
                        EnableDelete = true
                    };
                    GroupItems.Add(new GroupItemWrapper<GroupRoutineEventsCreateViewModel>(item2, this));
                    // Built from _metadataModel.Groups rather than the local groups list, so a
                    // null metadata group list gives no suggestions instead of failing.
                    GroupIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsListFilter(_metadataModel.Groups);
                    GroupIdAutoCompleteSearchModel.Reset();
                    AppServices.ApplicationProvider.HideKeyBoard();
                }
                // Raised even for a null item because clearing the search can leave the apply
                // state unchanged but still needs a refresh.
                RaisePropertyChanged(() => ShowApply);
            };
        }

        /// <summary>
        /// Gets the suggestions list filter given a collection of light groups models
        /// if they are empty, an empty collection will be returned
        /// </summary>
        /// <param name="models">The models to look for suggestions from</param>
        /// <remarks>
        /// The suggestions list filter will remove all groups already
        /// in the selected group items
        /// </remarks>
        private List<SelectItemModel<LightGroupModel>> GetSuggestionsListFilter(IEnumerable<LightGroupModel> models)
        {
            List<LightGroupModel> sendingModels = models?.ToList();
            sendingModels = sendingModels ?? new List<LightGroupModel>();
            // Lazy query evaluated inside Except, so it reflects GroupItems at call time;
            // GroupItems must not be null here.
            var effectiveGrp = sendingModels.Where(s => GroupItems.Any(grp => grp.Group.Id == s.Id));
            // Except compares by reference, so only the same model instances found above are
            // removed; for example of groups A, B, C with B chosen, suggestions are A and C.
            return SearchHelper.GetSearchSuggestions(sendingModels.Except(effectiveGrp), s => s.Name);
        }

        /// <summary>
        /// The main buttom appears only after an event type and a time are selected
        /// and at least a single group is selected
        /// </summary>
        private bool ValidOnApplyCommand()
        {
            // Also true when no type item is selected at all, since null is not equal to None.
            if (EventTypeSelectedItem?.Model != GroupRoutineEventType.None)
            {
                if (SelectedTime.HasValue && GroupItems != null)
                {
                    // Apply needs at least one group in addition to a type and a time.
                    return GroupItems.Any();
                }
            }

            return false;
        }

        /// <summary>
        /// Submit the new group event model to the server and return to the previous screen
        /// Or submit the updated event to update the existing model
        /// </summary>
        private async Task OnApply()
        {
            try
            {
                IsLoading = true;
                ModifyGroupRoutineEvent modifyGroupRoutineEvent = new ModifyGroupRoutineEvent
                {
                    GroupEventType = EventTypeSelectedItem?.Model ?? GroupRoutineEventType.None,
                    StartTime = SelectedTime ?? default,
                    Groups = GroupItems?.Select(g => new LightGroupModel { Id = g?.Group?.Id ?? default, Name = g?.Group?.Name }).ToList()
                };
                WebResult<SingleErrorResultModel> result;
                switch (_viewMode)
                {
                    case ViewMode.New:
                        result = await AppServices.DataService.CreateGroupRoutineEventBreeding(modifyGroupRoutineEvent);
                        break;
                    case ViewMode.Edit:
                        modifyGroupRoutineEvent.Id = _model?.Id ?? default;
                        result = await AppServices.DataService.EditGroupRoutineEventBreeding(modifyGroupRoutineEvent.Id, modifyGroupRoutineEvent);
                        break;
                    default:
                        // Any other view mode sends nothing and leaves the form open.
                        return;
                }

                //Result validation
                if (result.HasError)
                {
                    if (!string.IsNullOrEmpty(result.ErrorMessage))
                    {
                        // The shown message comes from the error key in result.Data, not from
                        // ErrorMessage, which only decides whether to show one. A failure leaves
                        // the form open for another try.
                        ErrorMessage = ErrorHelper.GetErrorTypeTranslation(result.Data.Key);
                    }
                }
                else
                {
                    await AppServices.NavigationService.CloseViewModel<(GroupRoutineEventWrapper, GroupRoutineEventsMetadata)>(this);
                }
            }
            finally
            {
                // Clears the busy state even when the request throws; exceptions here are not
                // caught and reach the command.
                IsLoading = false;
            }
        }

        private void OnRemoveGroup(GroupItem group)
        {
            // Matches by id, so every entry with that id is removed.
            var tempSource = GroupItems.Where(a => !(a.Group.Id == group.Id));
            // Replaced with a new collection rather than edited in place, so the view rebinds
            // through SetProperty.
            GroupItems = new ObservableCollection<GroupItemWrapper<GroupRoutineEventsCreateViewModel>>(tempSource);
            // Re-adds the removed group to the suggestions.
            GroupIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsListFilter(_metadataModel.Groups);
            // ShowApply is not raised here, so removing the last group leaves the apply button
            // until another property changes.
            GroupIdAutoCompleteSearchModel.Reset();
        }

        private void OnDelete()
        {
            // Only opens the confirmation dialog; DeleteGroupEvent runs once the user confirms.
            DeleteDialogViewModel = new DeleteDialogViewModel(
                TextSource["GroupRoutineEvent_DeleteEventHeader"],
                TextSource["GroupRoutineEvent_Paragraph1"],
                _model.Id,
                DeleteGroupEvent,
                true);
        }

        /// <summary>
        /// The dialog's id argument is ignored; the id comes from _model. Unlike OnApply,
        /// exceptions are logged and not rethrown.
        /// </summary>
        private async Task DeleteGroupEvent(int arg)
        {
            try
            {
                IsLoading = true;
                // Clears an earlier error so a stale message does not stay after a retry.
                ErrorMessage = string.Empty;
                WebResult<SingleErrorResultModel> result = await AppServices.DataService.DeleteGroupRoutineEventBreeding(_model.Id);
                if (result.HasError)
                {
                    if (!string.IsNullOrEmpty(result.ErrorMessage))
                    {
                        ErrorMessage = ErrorHelper.GetErrorTypeTranslation(result.Data.Key);
                    }
                }
                else
                {
                    await AppServices
                        .NavigationService
                        .CloseViewModel<(GroupRoutineEventWrapper, GroupRoutineEventsMetadata)>(this);
                }
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        #endregion
    }
}
