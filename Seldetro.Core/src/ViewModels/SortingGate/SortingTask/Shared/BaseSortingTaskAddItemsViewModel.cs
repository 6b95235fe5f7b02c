using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// What the animal and group pickers of a sorting task share: the farm's entities of one kind
    /// are offered through a search box, a pick adds its key to the task's list and a removal
    /// takes it out, and after each change the shown items and the suggestions are rebuilt. The
    /// bound properties stay in the derived classes, under the names their layouts use.
    /// </summary>
    /// <typeparam name="TKey">What the task's list keeps of an entity (a name or an id).</typeparam>
    public abstract class BaseSortingTaskAddItemsViewModel<TKey> : BaseViewModel<InitParams>
    {
        protected BaseSortingTaskAddItemsViewModel(ISortingTaskViewModel sortingTaskViewModel)
        {
            SortingTaskViewModel = sortingTaskViewModel;
        }

        protected ISortingTaskViewModel SortingTaskViewModel { get; }

        /// <summary>
        /// The farm's entities of this picker's kind, as last loaded.
        /// </summary>
        protected List<SearchEntity> Entities { get; private set; } = new List<SearchEntity>();

        /// <summary>
        /// The task's list of chosen keys; read through the task each time, as the task model can
        /// be replaced.
        /// </summary>
        protected abstract List<TKey> ChosenKeys { get; set; }

        /// <summary>
        /// The bound search box.
        /// </summary>
        protected abstract AutoCompleteSearchModel<SearchEntity> SearchModel { get; set; }

        /// <summary>
        /// What the task's list keeps of the entity.
        /// </summary>
        protected abstract TKey KeyOf(SearchEntity entity);

        /// <summary>
        /// Rebuilds the shown items from ChosenKeys and Entities.
        /// </summary>
        protected abstract void RefreshItems();

        public void Clear()
        {
            ChosenKeys?.Clear();
            RefreshItems();
            if (SearchModel != null)
            {
                ResetSuggestions();
            }
        }

        /// <summary>
        /// Shows the task's items and offers the farm's other entities of this kind in a new
        /// search box.
        /// </summary>
        protected async Task LoadEntities(Func<SearchEntity, bool> isOfKind, bool ignoreCase)
        {
            var result = await AppServices.DataService.GetSearchEntities();
            Entities = result.SucessWithData
                ? result.Data.Result?.Where(isOfKind).ToList() ?? new List<SearchEntity>()
                : new List<SearchEntity>();

            RefreshItems();

            if (SearchModel != null)
            {
                SearchModel.SelectedItemChanged -= OnItemSelected;
            }

            SearchModel = new AutoCompleteSearchModel<SearchEntity>(ignoreCase)
            {
                Mode = SearchMode.StartWith,
                SuggestionsList = GetSuggestionsList()
            };
            SearchModel.SelectedItemChanged += OnItemSelected;
        }

        /// <summary>
        /// Whether a picked entity's key can go into the task's list.
        /// </summary>
        protected virtual bool CanAdd(TKey key) => true;

        protected void RemoveKey(TKey key)
        {
            ChosenKeys?.Remove(key);
            RefreshItems();
            ResetSuggestions();
            SortingTaskViewModel.ValidateSave();
        }

        private void OnItemSelected(SelectItemModel<SearchEntity> item)
        {
            if (item?.Model == null)
            {
                return;
            }

            var key = KeyOf(item.Model);
            if (!CanAdd(key))
            {
                return;
            }

            var keys = ChosenKeys ?? (ChosenKeys = new List<TKey>());
            if (!keys.Contains(key))
            {
                keys.Add(key);
            }

            RefreshItems();
            ResetSuggestions();
            AppServices.ApplicationProvider.HideKeyBoard();
            SortingTaskViewModel.ValidateSave();
        }

        private void ResetSuggestions()
        {
            SearchModel.SuggestionsList = GetSuggestionsList();
            SearchModel.Reset();
        }

        /// <summary>
        /// Entities already in the task are left out of the suggestions.
        /// </summary>
        private List<SelectItemModel<SearchEntity>> GetSuggestionsList()
        {
            var chosen = ChosenKeys ?? new List<TKey>();
            var available = Entities.Where(e => !chosen.Contains(KeyOf(e))).ToList();
            return SearchHelper.GetSearchSuggestions(available, e => e.EntityName?.DisplayValue);
        }
    }
}
