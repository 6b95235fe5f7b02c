/*
 * Keeps the task's chosen animals as display names in SortingTaskModel.Animals and shows them as
 * removable AnimalItem rows. The overrides plug animal specifics into the shared base: ChosenKeys
 * points at the model's list, SearchModel at this view's search box, KeyOf turns a search entity
 * into its name, and CanAdd rejects blank names. RemoveKey is fed the row's name. RefreshItems
 * rebuilds the rows from the current names, mapping each back to an entity id through Entities.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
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
    public class SortingTaskAddAnimalsViewModel : BaseSortingTaskAddItemsViewModel<string>, ISortingTaskAddAnimalsViewModel
    {
        /// <summary>
        /// Raised to true after every rebuild of the rows, for the view to pick up. Nothing here
        /// sets it back to false.
        /// </summary>
        private bool _needToRefreshAnimalItems;
        private AutoCompleteSearchModel<SearchEntity> _animalIdAutoCompleteSearchModel;
        private ObservableCollection<AnimalItemWrapper<SortingTaskAddAnimalsViewModel>> _animalIdsItems;
        private bool _hasAnimalItems;
        private ICommand _removeAnimalCommand;

        public SortingTaskAddAnimalsViewModel(ISortingTaskViewModel sortingTaskViewModel)
            : base(sortingTaskViewModel)
        {
            // Starting with an empty collection gives the view a non-null list and leaves
            // HasAnimalItems false before any animals are loaded.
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
                // HasAnimalItems is recomputed only when the whole collection is replaced, not
                // when items change inside it. RefreshItems always replaces the collection, which
                // keeps the flag in step.
                HasAnimalItems = _animalIdsItems != null && _animalIdsItems.Any();
            }
        }

        public bool HasAnimalItems
        {
            get => _hasAnimalItems;
            set => SetProperty(ref _hasAnimalItems, value);
        }

        /// <summary>
        /// Created on first use and reused afterwards.
        /// </summary>
        public ICommand RemoveAnimalCommand => _removeAnimalCommand ?? (_removeAnimalCommand = new MvxCommand<AnimalItem>(OnRemoveAnimal));

        /// <summary>
        /// Shows the task's animals and offers the farm's other animals in the search.
        /// </summary>
        public Task SetAnimals() => LoadEntities(e => e.IsAnimal, true);

        /// <summary>
        /// Reads and writes the model's own list, so edits land directly in
        /// SortingTaskModel.Animals. The list may be null, which RefreshItems treats as empty.
        /// </summary>
        protected override List<string> ChosenKeys
        {
            get => SortingTaskViewModel.SortingTaskModel.Animals;
            set => SortingTaskViewModel.SortingTaskModel.Animals = value;
        }

        protected override AutoCompleteSearchModel<SearchEntity> SearchModel
        {
            get => AnimalIdAutoCompleteSearchModel;
            set => AnimalIdAutoCompleteSearchModel = value;
        }

        /// <summary>
        /// Animals are kept by name.
        /// </summary>
        protected override string KeyOf(SearchEntity entity) => entity.EntityName?.DisplayValue;

        /// <summary>
        /// KeyOf yields null for an entity without a display name, and this check refuses it along
        /// with empty names.
        /// </summary>
        protected override bool CanAdd(string key) => !string.IsNullOrEmpty(key);

        /// <summary>
        /// Removal goes by name because names are the stored keys.
        /// </summary>
        private void OnRemoveAnimal(AnimalItem animal)
        {
            if (animal == null)
            {
                return;
            }

            RemoveKey(animal.Name);
        }

        protected override void RefreshItems()
        {
            // A null list on the model shows as no rows.
            var animals = ChosenKeys ?? new List<string>();
            // Each name takes the id of the first entity with that display name. An unknown name
            // gets id 0, and animals sharing a name all get the first one's id. Example: names
            // ["A12", "X"] with A12 as entity 57 give rows (57, A12) and (0, X). View-only users
            // get rows they cannot delete.
            AnimalIdsItems = new ObservableCollection<AnimalItemWrapper<SortingTaskAddAnimalsViewModel>>(
                animals.Select(name => new AnimalItemWrapper<SortingTaskAddAnimalsViewModel>(new AnimalItem
                {
                    Id = Entities.FirstOrDefault(a => a.EntityName?.DisplayValue == name)?.EntityId ?? 0,
                    Name = name,
                    EnableDelete = !IsViewOnlyUser
                }, this)));
            NeedToRefreshAnimalItems = true;
        }
    }
}
