/*
 * Screen for putting an animal into a sorting pen. Initialize sets the title and loads pens and
 * search entities concurrently, holding IsLoading during the load and logging failures. Pens
 * become select items with the default pen preselected. Entities are filtered to cows and fed to
 * an autocomplete model, where a nonzero navigation parameter id can preselect an animal. Save is
 * enabled only while an animal is selected. Saving sends the animal id and the optional pen id,
 * shows a done notice and closes the screen. OnDestroy unhooks and disposes the autocomplete
 * model.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.SortingGate;
namespace Seldetro.Core.ViewModels.QuickSort
{
    [Versioning(ViewModelType.QuickSortViewModel, "1.0")]
    public class QuickSortViewModel : BaseViewModel<InitParamsWithType<int>>
    {
        #region Private properties
        /// <summary>
        /// Raw pen list from the data service. It stays null when loading fails or returns no data.
        /// </summary>
        private List<SortingPenModel> _sortingPensCollection;
        /// <summary>
        /// Cow entities only. It is null if the result carries no list, and an empty suggestion
        /// list is used instead.
        /// </summary>
        private List<SearchEntity> _animalSortingCollection;
        private List<SelectItemModel<SortingPenModel>> _sortingPensItemsSource;
        private SelectItemModel<SortingPenModel> _sortingPenSelectedItem;
        private AutoCompleteSearchModel<SearchEntity> _selectedAnimalSortingAutoCompleteSearchModel;
        private ICommand _closeCommand;
        private ICommand _saveCommand;
        private bool _animalSelectionEnabled;
        private bool _isSaveCommandEnabled;
        #endregion

        #region Public properties
        public List<SelectItemModel<SortingPenModel>> SortingPensItemsSource
        {
            get => _sortingPensItemsSource;
            set => SetProperty(ref _sortingPensItemsSource, value);
        }

        public SelectItemModel<SortingPenModel> SortingPenSelectedItem
        {
            get => _sortingPenSelectedItem;
            set
            {
                // Pen changes re-run the save check, though the check reads only the animal
                // selection.
                SetProperty(ref _sortingPenSelectedItem, value);
                ValidSaveCommand();
            }
        }
        public AutoCompleteSearchModel<SearchEntity> SelectedAnimalSortingAutoCompleteSearchModel
        {
            get => _selectedAnimalSortingAutoCompleteSearchModel;
            set => SetProperty(ref _selectedAnimalSortingAutoCompleteSearchModel, value);
        }

        /// <summary>
        /// Each command is created on first read and then reused.
        /// </summary>
        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxAsyncCommand(OnCloseCommand));
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new MvxAsyncCommand(OnSaveCommandAsync));

        /// <summary>
        /// Stays false until entities load and the search model is set up.
        /// </summary>
        public bool AnimalSelectionEnabled
        {
            get => _animalSelectionEnabled;
            set
            {
                _animalSelectionEnabled = value;
                RaisePropertyChanged(nameof(AnimalSelectionEnabled));
            }
        }
        public bool IsSaveCommandEnabled
        {
            get => _isSaveCommandEnabled;
            set
            {
                _isSaveCommandEnabled = value;
                RaisePropertyChanged(nameof(IsSaveCommandEnabled));
            }
        }
        #endregion

        #region Life Cycle
        public override async Task Initialize()
        {
            await base.Initialize();
            Title = TextSource["QuickSortTitle"];
            await InitCollections();
        }
        #endregion

        #region Initializations
        /// <summary>
        /// Both loads start before either is awaited, so they run concurrently. An exception from
        /// either is logged, and IsLoading is cleared in every case.
        /// </summary>
        private async Task InitCollections()
        {
            IsLoading = true;
            try
            {
                var sortingPensCollectionTask = InitSortingPensCollection();
                var animalSortingSearchAvailableCollectionTask = InitAnimalsCollection();
                await Task.WhenAll(sortingPensCollectionTask, animalSortingSearchAvailableCollectionTask);
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally { IsLoading = false; }

        }
        private async Task InitSortingPensCollection()
        {
            var sortingPensCollectionResult = await AppServices.DataService.GetSortingPens();
            // On error or empty data no pen is selected, and save later sends a null pen id.
            if (sortingPensCollectionResult.HasError || !sortingPensCollectionResult.HasData)
                return;

            _sortingPensCollection = sortingPensCollectionResult.Data.SortingPens;
            SortingPensItemsSource = _sortingPensCollection.GetSelectItemsSource(s => s.Name);
            // Picks the first pen flagged IsDefault, or null if none is flagged.
            SortingPenSelectedItem = SortingPensItemsSource.FirstOrDefault(pen => pen.Model.IsDefault);
        }

        private async Task InitAnimalsCollection()
        {
            var animalsCollectionResult = await AppServices.DataService.GetSearchEntities();
            // The search model stays unset, so save stays disabled.
            if (animalsCollectionResult.HasError || !animalsCollectionResult.HasData)
            {
                AnimalSelectionEnabled = false;
                return;
            }

            // A missing Data or Result yields null rather than an empty list.
            _animalSortingCollection = animalsCollectionResult.Data?.Result?
                .Where(e => e.EntityType == EntityTypes.Cow)
                .Select(e => e).ToList();

            // Starts with no text and no selection. Captions come from each entity's
            // EntityName.DisplayValue.
            SelectedAnimalSortingAutoCompleteSearchModel = new AutoCompleteSearchModel<SearchEntity>(true)
            {
                SelectedItem = null,
                Text = null,
                Mode = SearchMode.Contains,
                SuggestionsList = (_animalSortingCollection ?? new List<SearchEntity>()).GetSearchSuggestions(s => s.EntityName.DisplayValue)
            };

            // Preselection runs before the change handlers are attached, so setting Text and
            // SelectedItem here does not hide the keyboard; validation is run explicitly instead.
            SetupAnimalSelection();
            ValidSaveCommand();
            AnimalSelectionEnabled = true;

            SelectedAnimalSortingAutoCompleteSearchModel.SelectedItemChanged += OnSelectedAnimalSortingChanged;
            SelectedAnimalSortingAutoCompleteSearchModel.TextChanged += OnSelectedAnimalSortingTextChanged;
        }

        /// <summary>
        /// A missing or zero id means no preselection, and an id with no matching suggestion is
        /// ignored. Both Text and SelectedItem are set so the box shows the caption and save can be
        /// enabled.
        /// </summary>
        private void SetupAnimalSelection()
        {
            if (NavigationParameter == null || NavigationParameter.Paramater == 0)
                return;

            var item = SelectedAnimalSortingAutoCompleteSearchModel.SuggestionsList.FirstOrDefault(x => x.Model.EntityId == NavigationParameter.Paramater);
            if (item == null)
                return;

            SelectedAnimalSortingAutoCompleteSearchModel.Text = item.Caption;
            SelectedAnimalSortingAutoCompleteSearchModel.SelectedItem = item;
        }

        private void SetupAnimalSelectionAvailability()
        {
            if (NavigationParameter == null || NavigationParameter.Paramater == 0)
            {
                AnimalSelectionEnabled = true;
                return;
            }

            var item = SelectedAnimalSortingAutoCompleteSearchModel.SuggestionsList.FirstOrDefault(x => x.Model.EntityId == NavigationParameter.Paramater);
            if (item == null)
                return;

            AnimalSelectionEnabled = false;
            SelectedAnimalSortingAutoCompleteSearchModel.SelectedItem = item;
        }
        #endregion

        #region Autocomplete Pathing Events
        /// <summary>
        /// A null item returns without re-validating. Save is re-checked by the text handler once
        /// the text goes blank.
        /// </summary>
        private void OnSelectedAnimalSortingChanged(SelectItemModel<SearchEntity> item)
        {
            if (item == null)
                return;

            AppServices.ApplicationProvider.HideKeyBoard();
            ValidSaveCommand();
        }

        private void OnSelectedAnimalSortingTextChanged(string text)
        {
            // Blank or whitespace text drops the selection, which turns save off. Non-blank text
            // leaves any earlier selection in place.
            if (string.IsNullOrWhiteSpace(text))
            {
                SelectedAnimalSortingAutoCompleteSearchModel.SelectedItem = null;
            }
            ValidSaveCommand();
        }
        #endregion

        #region Life Cycle
        public override void OnDestroy()
        {
            base.OnDestroy();
            // The model is null before a successful entity load or after an earlier destroy, and
            // there is then nothing to unhook.
            if (SelectedAnimalSortingAutoCompleteSearchModel == null)
                return;

            SelectedAnimalSortingAutoCompleteSearchModel.SelectedItemChanged -= OnSelectedAnimalSortingChanged;
            SelectedAnimalSortingAutoCompleteSearchModel.TextChanged -= OnSelectedAnimalSortingTextChanged;
            SelectedAnimalSortingAutoCompleteSearchModel.Dispose();
            SelectedAnimalSortingAutoCompleteSearchModel = null;
        }
        #endregion

        #region Protected Functions
        /// <summary>
        /// Only the animal selection counts. A null search model gives false.
        /// </summary>
        protected void ValidSaveCommand()
        {
            IsSaveCommandEnabled = SelectedAnimalSortingAutoCompleteSearchModel?.SelectedItem != null;
        }
        #endregion

        #region Events
        private async Task OnCloseCommand()
        {
            try
            {
                AppServices.ApplicationProvider.HideKeyBoard();
                // The keyboard is hidden before closing. Errors are logged here rather than
                // rethrown, so the save handler's catch does not see them.
                await AppServices.NavigationService.CloseViewModel(this);
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
        }

        private async Task OnSaveCommandAsync()
        {
            try
            {
                IsLoading = true;

                // Save is enabled only when an animal is selected; with no pen chosen no pen is
                // sent. Any exception is logged.
                var setSortingResult = await AppServices.DataService.SetQuickSortForAnimal(SelectedAnimalSortingAutoCompleteSearchModel.SelectedItem.Model.EntityId, SortingPenSelectedItem?.Model.PenId);
                // On error the screen stays open with no notice, and finally still clears
                // IsLoading.
                if (setSortingResult.HasError)
                    return;

                AppServices.NotifyUserProvider.ShowDone();
                await OnCloseCommand();
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally { IsLoading = false; }
        }

        #endregion
    }
}
