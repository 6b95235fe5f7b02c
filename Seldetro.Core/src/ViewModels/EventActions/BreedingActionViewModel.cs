/*
 * Drives the breeding, insemination and automatic natural breeding event form, where the only
 * editable value is a sire picked from an autocomplete list. Navigating to the view subscribes to
 * sire-list changes and fetches metadata. Every metadata result goes through SetMetaData into
 * InitSearch, which rebuilds the suggestions, rewires the handlers and reselects the sire of an
 * edited event. Text and selection changes re-run ValidSaveButton, and saving builds a new event
 * of the concrete type chosen in Initialize. OnNavigateFrom must run on leaving so the cache
 * subscription and the cached temporary object are cleared.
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
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Infra;
using MvvmCross.Commands;
using Newtonsoft.Json;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.BreedingActionViewModel, "1.0")]
    public class BreedingActionViewModel : ActionBaseViewModel
    {
        /// <summary>
        /// Holds the event being edited. It stays null when adding, so saves use EventId 0 and any
        /// selected sire counts as a change.
        /// </summary>
        private BaseBreedingEventModel _eventModel;
        /// <summary>
        /// Set from the navigation parameters in Initialize. It decides which model type is
        /// deserialized there and which one OnSaveCommand creates.
        /// </summary>
        private EventType _eventType;
        private AutoCompleteSearchModel<SireModel> _sireInfoSearch;
        private ICommand _manageSireCommand;
        private ICommand _addSireCommand;

        public BreedingActionViewModel()
        {
            SireInfoSearch = new AutoCompleteSearchModel<SireModel>(true);
            // The menu items read the lazily created command properties, so both commands already
            // exist when the view model is constructed.
            Menu = new ObservableCollection<SetupMenu>
            {
                new SetupMenu { Color = "#003040", Title = TextSource["EventActionView_AddNewBull"], Command = AddSireCommand},
                new SetupMenu { Color = "#003040", Title = TextSource["EventActionView_ManageSireList"], Command = ManageSireCommand, IsLast = true}
            };
        }

        public ObservableCollection<SetupMenu> Menu { get; set; }

        public AutoCompleteSearchModel<SireModel> SireInfoSearch
        {
            get => _sireInfoSearch;
            set
            {
                _sireInfoSearch = value;
                RaisePropertyChanged(() => SireInfoSearch);
            }
        }

        public ICommand ManageSireCommand =>
            _manageSireCommand ?? (_manageSireCommand = new MvxAsyncCommand(OnManageSireListCommand));

        public ICommand AddSireCommand =>
            _addSireCommand ?? (_addSireCommand = new MvxAsyncCommand(OnAddSireCommand));

        /// <summary>
        ///     Checks if somewhere in the model, there is a value that has changed from the <see cref="_eventModel"/>
        ///     example: if there is a value that has changed, this will enable the save button
        /// </summary>
        protected override void ValidSaveButton()
        {
            // Empty text means there is no selection, because the TextChanged handler clears it.
            // Saving is allowed in that case, and OnSaveCommand then sends a null sire.
            if (string.IsNullOrWhiteSpace(SireInfoSearch.Text))
            {
                IsSaveButtonEnabled = true;
                return;
            }

            // Saving is enabled only when a suggestion is selected and its Id differs from the
            // loaded event's sire. With no loaded event the left side is null, so any selection
            // counts. Example: editing an event whose sire has Id 5 and reselecting Id 5 keeps
            // save disabled, while picking Id 7 enables it.
            var isSireChanged = SireInfoSearch.SelectedItem != null && _eventModel?.Sire?.Id != SireInfoSearch.SelectedItem.Model.Id;
            IsSaveButtonEnabled = isSireChanged;
        }

        protected override void SetMetaData<T>(T res)
        {
            base.SetMetaData(res);

            // A missing or differently typed metadata result gives an empty list, so the search is
            // still reset and configured.
            var sireList = (res as BreedingEventMetaDataModel)?.Sires ?? new List<SireModel>();
            InitSearch(sireList);

            // A SireModel left in the cache's temporary object is preselected; OnNavigateFrom
            // clears that object.
            if (!(AppServices.CacheService.GetTempObject is SireModel tempSire))
                return;

            // The match uses Name and Number, not Id. Nothing is selected when no list entry has
            // both values.
            var sire = sireList.FirstOrDefault(s => s.Name == tempSire.Name && s.Number == tempSire.Number);
            if (sire != null)
                SireInfoSearch.SelectModel(sire);
        }

        public override void OnNavigateTo()
        {
            base.OnNavigateTo();
            // This is paired with the unsubscribe in OnNavigateFrom. Without that, later sire-list
            // changes would reload metadata for a view that is no longer shown, and repeated
            // visits would stack handlers.
            AppServices.CacheService.SireListChanged += CacheService_SireListChanged;

            // Getting the list of the sires
            this.GetMetaData<BreedingEventMetaDataModel>().SafeFireAndForget();
        }

        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            // Clearing the temporary object stops a sire cached during this visit from being
            // preselected on the next visit.
            AppServices.CacheService.GetTempObject = null;
            AppServices.CacheService.SireListChanged -= CacheService_SireListChanged;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Without JSON parameters the event type keeps its enum default. OnSaveCommand then
            // builds an event only if that default is one of the three handled types.
            if (!string.IsNullOrEmpty(NavigationParameter?.JsonParams))
            {
                var eventModel = JsonConvert.DeserializeObject<EventActionModel>(NavigationParameter.JsonParams);
                if (eventModel?.AvailableEvents != null)
                {
                    _eventType = eventModel.AvailableEvents.Type;
                }

                if (!string.IsNullOrEmpty(eventModel?.EventModelJson))
                {
                    // Breeding and Insemination share BreedingEventModel. Any other type leaves
                    // _eventModel null, so ViewMode and the date settings stay unchanged.
                    if (_eventType == EventType.Breeding || _eventType == EventType.Insemination)
                    {
                        _eventModel = JsonConvert.DeserializeObject<BreedingEventModel>(eventModel.EventModelJson);
                    }
                    else if (_eventType == EventType.AutomaticNaturalBreeding)
                    {
                        _eventModel =
                            JsonConvert.DeserializeObject<BreedingAutomaticEventModel>(eventModel.EventModelJson);
                    }

                    if (_eventModel != null)
                    {
                        // In edit mode the original date and time are shown but locked.
                        IsEventDateVisible = true;
                        IsEventDateEnabled = false;
                        StartDate = _eventModel.StartDateTime;
                        StartTime = _eventModel.StartDateTime.TimeOfDay;
                        ViewMode = ViewMode.Edit;
                    }
                }
            }
        }

        /// <summary>
        /// The reload is fire-and-forget. Its result arrives through SetMetaData, which rebuilds
        /// the search.
        /// </summary>
        private void CacheService_SireListChanged()
        {
            // After the set up was changed, reload the data
            this.GetMetaData<BreedingEventMetaDataModel>().SafeFireAndForget();
        }

        /// <summary>
        ///     Init the selected search inside the auto complete control.
        /// </summary>
        /// <param name="items">The suggestion items</param>
        private void InitSearch(List<SireModel> items)
        {
            // The reset comes first because this method runs on every metadata load, including
            // reloads after the sire list changes.
            SireInfoSearch.Reset();
            SireInfoSearch.ShowAllOnEmptyText = true;
            // Favorites sort first, then by DisplayInfo. OnChangeSuggestionsSire relies on this
            // grouping to mark where the favorites end.
            SireInfoSearch.SortFunc = list => list
                .OrderByDescending(s => s.Model.Favorite)
                .ThenBy(s => s.Model.DisplayInfo)
                .ToList();
            SireInfoSearch.OnChangeSuggestionsList = OnChangeSuggestionsSire;
            // Removing each handler before adding it keeps exactly one subscription when
            // InitSearch runs again on the same search model.
            SireInfoSearch.TextChanged -= SireInfoSearch_TextChanged;
            SireInfoSearch.TextChanged += SireInfoSearch_TextChanged;
            SireInfoSearch.SelectedItemChanged -= SireInfoSearch_SelectedItemChanged;
            SireInfoSearch.SelectedItemChanged += SireInfoSearch_SelectedItemChanged;

            SireInfoSearch.SuggestionsList = SearchHelper.GetSearchSuggestions(items, s => s.DisplayInfo);

            ValidSaveButton();
            // The sire of the edited event is reselected by Id, after the save state was evaluated
            // for the fresh suggestions.
            if (_eventModel?.Sire != null)
                SireInfoSearch.SelectModel(sire => sire.Id == _eventModel.Sire.Id);
        }

        /// <summary>
        /// Sets a separator color on each suggestion. The last item gets its own value, a favorite
        /// directly followed by a non-favorite gets a distinct boundary color, and every other item
        /// gets the standard color. Example with [favorite, favorite, plain]: item 0 gets the
        /// standard color, item 1 the boundary color and item 2 the last-item value.
        /// </summary>
        private void OnChangeSuggestionsSire(List<SelectItemModel<SireModel>> suggestions)
        {
            for (int i = 0; i < suggestions.Count; i++)
            {
                SireModel item = suggestions[i].Model;

                // this is the last element, remove his line separator
                if (i + 1 == suggestions.Count)
                {
                    item.SeparatorColor = "#00000000";
                    continue;
                }

                item.SeparatorColor = item.Favorite
                    ? (suggestions[i + 1].Model.Favorite ? "#EBEAEB" : "#1999D6")
                    : "#EBEAEB";
            }
        }

        private void SireInfoSearch_TextChanged(string obj)
        {
            // Clearing the text drops the selection, so a stale choice cannot be saved and
            // ValidSaveButton sees empty text.
            if (string.IsNullOrEmpty(obj))
            {
                SireInfoSearch.SelectedItem = null;
            }

            ValidSaveButton();
        }

        private void SireInfoSearch_SelectedItemChanged(SelectItemModel<SireModel> item)
        {
            ValidSaveButton();

            // The keyboard is hidden only when a sire has been chosen, not when the selection is
            // cleared.
            if (item != null)
            {
                AppServices.ApplicationProvider.HideKeyBoard();
            }
        }

        protected override async Task OnSaveCommand()
        {
            // The new SireModel copies only the Id, Number and Name of the selection. It stays
            // null when nothing is selected.
            SireModel sire = null;
            if (SireInfoSearch.SelectedItem != null)
            {
                sire = new SireModel
                {
                    Id = SireInfoSearch.SelectedItem.Model.Id,
                    Number = SireInfoSearch.SelectedItem.Model.Number,
                    Name = SireInfoSearch.SelectedItem.Model.Name
                };
            }

            BaseBreedingEventModel actionEvent = null;
            // Any event type not handled here sends nothing, but the refresh message is still
            // raised.
            if (_eventType == EventType.Breeding || _eventType == EventType.Insemination)
            {
                actionEvent = new BreedingEventModel();
            }
            else if (_eventType == EventType.AutomaticNaturalBreeding)
            {
                actionEvent = new BreedingAutomaticEventModel();
            }

            if (actionEvent != null)
            {
                actionEvent.Sire = sire;
                actionEvent.Type = _eventType;
                // 0 is sent when no event was loaded for editing.
                actionEvent.EventId = _eventModel?.EventId ?? 0;
                await SendEventAction(actionEvent);
            }

            RaiseRefreshMessage();
        }

        private async Task OnAddSireCommand()
        {
            AppServices.ApplicationProvider.HideKeyBoard();
            await AppServices.NavigationService.NavigateToView(ViewModelType.NewSireViewModel);
        }

        private async Task OnManageSireListCommand()
        {
            await AppServices.NavigationService.NavigateToView(ViewModelType.ManageSireListViewModel);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The null check lets OnDestroy run more than once without disposing the search twice.
            if (SireInfoSearch == null) return;

            SireInfoSearch.Dispose();
            SireInfoSearch = null;
        }
    }
}
