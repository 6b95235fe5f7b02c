using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.Models.SortingGate.Wrappers;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// The animals of a sorting task: picked from the farm's animals through a search box and kept
    /// by name in the task's Animals list.
    /// </summary>
    [Versioning(ViewModelType.SortingTaskAddAnimalsViewModel, "1.0")]
    public class SortingTaskAddAnimalsViewModel : BaseViewModel<InitParams>, ISortingTaskAddAnimalsViewModel
    {
        private readonly ISortingTaskViewModel _sortingTaskViewModel;
        private List<SearchEntity> _animals = new List<SearchEntity>();
        private bool _needToRefreshAnimalItems;
        private AutoCompleteSearchModel<SearchEntity> _animalIdAutoCompleteSearchModel;
        private ObservableCollection<AnimalItemWrapper<SortingTaskAddAnimalsViewModel>> _animalIdsItems;
        private bool _hasAnimalItems;
        private ICommand _removeAnimalCommand;

        public SortingTaskAddAnimalsViewModel(ISortingTaskViewModel sortingTaskViewModel)
        {
            _sortingTaskViewModel = sortingTaskViewModel;
            AnimalIdsItems = new ObservableCollection<AnimalItemWrapper<SortingTaskAddAnimalsViewModel>>();
        }

        public bool NeedToRefreshAnimalItems
        {
            get => _needToRefreshAnimalItems;
            set => SetProperty(ref _needToRefreshAnimalItems, value);
        }

        public AutoCompleteSearchModel<SearchEntity> AnimalIdAutoCompleteSearchModel
        {
            get => _animalIdAutoCompleteSearchModel;
            set => SetProperty(ref _animalIdAutoCompleteSearchModel, value);
        }

        public ObservableCollection<AnimalItemWrapper<SortingTaskAddAnimalsViewModel>> AnimalIdsItems
        {
            get => _animalIdsItems;
            set
            {
                SetProperty(ref _animalIdsItems, value);
                HasAnimalItems = _animalIdsItems != null && _animalIdsItems.Any();
            }
        }

        public bool HasAnimalItems
        {
            get => _hasAnimalItems;
            set => SetProperty(ref _hasAnimalItems, value);
        }

        public ICommand RemoveAnimalCommand => _removeAnimalCommand ?? (_removeAnimalCommand = new MvxCommand<AnimalItem>(OnRemoveAnimal));

        /// <summary>
        /// Shows the task's animals and offers the farm's other animals in the search.
        /// </summary>
        public async Task SetAnimals()
        {
            var result = await AppServices.DataService.GetSearchEntities();
            _animals = result.SucessWithData
                ? result.Data.Result?.Where(e => e.IsAnimal).ToList() ?? new List<SearchEntity>()
                : new List<SearchEntity>();

            RefreshAnimalItems();

            if (AnimalIdAutoCompleteSearchModel != null)
            {
                AnimalIdAutoCompleteSearchModel.SelectedItemChanged -= OnAnimalSelected;
            }

            AnimalIdAutoCompleteSearchModel = new AutoCompleteSearchModel<SearchEntity>(true)
            {
                Mode = SearchMode.StartWith,
                SuggestionsList = GetSuggestionsList()
            };
            AnimalIdAutoCompleteSearchModel.SelectedItemChanged += OnAnimalSelected;
        }

        public void Clear()
        {
            _sortingTaskViewModel.SortingTaskModel.Animals?.Clear();
            RefreshAnimalItems();
            if (AnimalIdAutoCompleteSearchModel != null)
            {
                AnimalIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsList();
                AnimalIdAutoCompleteSearchModel.Reset();
            }
        }

        private void OnAnimalSelected(SelectItemModel<SearchEntity> item)
        {
            var name = item?.Model?.EntityName?.DisplayValue;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            var animals = _sortingTaskViewModel.SortingTaskModel.Animals ?? (_sortingTaskViewModel.SortingTaskModel.Animals = new List<string>());
            if (!animals.Contains(name))
            {
                animals.Add(name);
            }

            RefreshAnimalItems();
            AnimalIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsList();
            AnimalIdAutoCompleteSearchModel.Reset();
            AppServices.ApplicationProvider.HideKeyBoard();
            _sortingTaskViewModel.ValidateSave();
        }

        private void OnRemoveAnimal(AnimalItem animal)
        {
            if (animal == null)
            {
                return;
            }

            _sortingTaskViewModel.SortingTaskModel.Animals?.Remove(animal.Name);
            RefreshAnimalItems();
            AnimalIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsList();
            AnimalIdAutoCompleteSearchModel.Reset();
            _sortingTaskViewModel.ValidateSave();
        }

        private void RefreshAnimalItems()
        {
            var animals = _sortingTaskViewModel.SortingTaskModel.Animals ?? new List<string>();
            AnimalIdsItems = new ObservableCollection<AnimalItemWrapper<SortingTaskAddAnimalsViewModel>>(
                animals.Select(name => new AnimalItemWrapper<SortingTaskAddAnimalsViewModel>(new AnimalItem
                {
                    Id = _animals.FirstOrDefault(a => a.EntityName?.DisplayValue == name)?.EntityId ?? 0,
                    Name = name,
                    EnableDelete = !IsViewOnlyUser
                }, this)));
            NeedToRefreshAnimalItems = true;
        }

        /// <summary>
        /// Animals already in the task are left out of the suggestions.
        /// </summary>
        private List<SelectItemModel<SearchEntity>> GetSuggestionsList()
        {
            var chosen = _sortingTaskViewModel.SortingTaskModel.Animals ?? new List<string>();
            var available = _animals.Where(a => !chosen.Contains(a.EntityName?.DisplayValue)).ToList();
            return SearchHelper.GetSearchSuggestions(available, a => a.EntityName?.DisplayValue);
        }
    }
}
