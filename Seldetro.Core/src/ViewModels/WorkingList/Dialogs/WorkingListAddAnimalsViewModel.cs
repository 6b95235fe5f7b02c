/*
 * Lets the user pick animals from search suggestions into SelectedAnimals; Apply then passes a
 * copy of them to the owning WorkingListCreateViewModel, unhooks the search handler and raises
 * OnDismiss. InitializeViewModel must run first, because it builds the search model and hooks
 * OnAnimalSelected to it.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.WorkingList.Dialogs
{
    /// <summary>
    /// Picks animals for a working list from the farm's animals; each pick is added to the chosen
    /// animals, and Apply hands them to the list being edited and closes the dialog.
    /// </summary>
    [Versioning(ViewModelType.WorkingListAddAnimalsViewModel, "1.0")]
    public class WorkingListAddAnimalsViewModel<T> : BaseViewModel<InitParams>, IDialogViewModel
        where T : WorkingListCreateViewModel
    {
        /// <summary>
        /// Receives the picked animals on Apply; when it is null, Apply only closes the dialog.
        /// </summary>
        private readonly T _owner;
        private AutoCompleteSearchModel<SearchEntity> _animalSearchModel;
        private IMvxCommand _applyCommand;
        private ICommand _removeAnimalCommand;

        public event Action OnDismiss;

        public event Action OnHideKeyboard;

        public WorkingListAddAnimalsViewModel(T owner)
        {
            _owner = owner;
        }

        public AutoCompleteSearchModel<SearchEntity> AnimalSearchModel
        {
            get => _animalSearchModel;
            set => SetProperty(ref _animalSearchModel, value);
        }

        public ObservableCollection<LightAnimalModel> SelectedAnimals { get; } = new ObservableCollection<LightAnimalModel>();

        public IMvxCommand ApplyCommand => _applyCommand ?? (_applyCommand = new MvxCommand(OnApply));

        /// <summary>
        /// Removing an animal that is not in the list does nothing.
        /// </summary>
        public ICommand RemoveAnimalCommand => _removeAnimalCommand ?? (_removeAnimalCommand = new MvxCommand<LightAnimalModel>(animal => SelectedAnimals.Remove(animal)));

        public async Task InitializeViewModel()
        {
            Title = TextSource["WorkingList_AddAnimals"];
            IsLoading = true;
            try
            {
                var result = await AppServices.DataService.GetSearchEntities();
                // On failure no suggestions are offered, and Apply adds nothing.
                if (result == null || result.HasError || !result.HasData)
                {
                    return;
                }

                // Only animal entities become suggestions, and they are matched from the start of
                // their display name.
                var animals = result.Data?.Result?.Where(e => e.IsAnimal).ToList();
                AnimalSearchModel = new AutoCompleteSearchModel<SearchEntity>(true, true)
                {
                    Mode = SearchMode.StartWith,
                    SuggestionsList = SearchHelper.GetSearchSuggestions(animals ?? new List<SearchEntity>(), s => s.EntityName.DisplayValue)
                };
                // Unhooked again by Clear when Apply runs.
                AnimalSearchModel.SelectedItemChanged += OnAnimalSelected;
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// A picked animal is added once, and the search box is emptied for the next pick.
        /// </summary>
        private void OnAnimalSelected(SelectItemModel<SearchEntity> item)
        {
            var entity = item?.Model;
            if (entity == null)
            {
                return;
            }

            // Duplicates are detected by entity id, not by name.
            if (SelectedAnimals.All(a => a.Id != entity.EntityId))
            {
                SelectedAnimals.Add(new LightAnimalModel { Id = entity.EntityId, AnimalName = entity.EntityName.DisplayValue });
            }

            AnimalSearchModel.Reset();
            // The keyboard is hidden through the application provider, and OnHideKeyboard is
            // raised as well.
            AppServices.ApplicationProvider.HideKeyBoard();
            OnHideKeyboard?.Invoke();
        }

        private void OnApply()
        {
            // A copy is passed, so the owner does not hold this dialog's collection; the owner
            // also skips animals it already has.
            _owner?.AddAnimals(SelectedAnimals.ToList());
            Clear();
            OnDismiss?.Invoke();
        }

        private void Clear()
        {
            // Null when InitializeViewModel returned early on a failed search.
            if (AnimalSearchModel != null)
            {
                AnimalSearchModel.SelectedItemChanged -= OnAnimalSelected;
            }
        }
    }
}
