using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.WorkingList;
using Seldetro.Core.Models.WorkingList.Wrappers;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// The groups of a sorting task: picked from the farm's groups through a search box and kept
    /// by id in the task's Groups list.
    /// </summary>
    [Versioning(ViewModelType.SortingTaskAddGroupsViewModel, "1.0")]
    public class SortingTaskAddGroupsViewModel : BaseViewModel<InitParams>, ISortingTaskAddGroupsViewModel
    {
        private readonly ISortingTaskViewModel _sortingTaskViewModel;
        private List<SearchEntity> _groups = new List<SearchEntity>();
        private string _header;
        private string _hint;
        private bool _needToRefreshGroupItems;
        private AutoCompleteSearchModel<SearchEntity> _groupIdAutoCompleteSearchModel;
        private ObservableCollection<GroupItemWrapper<SortingTaskAddGroupsViewModel>> _groupItems;
        private bool _hasGroupItems;
        private ICommand _removeGroupCommand;

        public SortingTaskAddGroupsViewModel(ISortingTaskViewModel sortingTaskViewModel)
        {
            _sortingTaskViewModel = sortingTaskViewModel;
            GroupItems = new ObservableCollection<GroupItemWrapper<SortingTaskAddGroupsViewModel>>();
        }

        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }

        public string Hint
        {
            get => _hint;
            set => SetProperty(ref _hint, value);
        }

        public bool NeedToRefreshGroupItems
        {
            get => _needToRefreshGroupItems;
            set => SetProperty(ref _needToRefreshGroupItems, value);
        }

        public AutoCompleteSearchModel<SearchEntity> GroupIdAutoCompleteSearchModel
        {
            get => _groupIdAutoCompleteSearchModel;
            set => SetProperty(ref _groupIdAutoCompleteSearchModel, value);
        }

        public ObservableCollection<GroupItemWrapper<SortingTaskAddGroupsViewModel>> GroupItems
        {
            get => _groupItems;
            set
            {
                SetProperty(ref _groupItems, value);
                HasGroupItems = _groupItems != null && _groupItems.Any();
            }
        }

        public bool HasGroupItems
        {
            get => _hasGroupItems;
            set => SetProperty(ref _hasGroupItems, value);
        }

        public ICommand RemoveGroupCommand => _removeGroupCommand ?? (_removeGroupCommand = new MvxCommand<GroupItem>(OnRemoveGroup));

        /// <summary>
        /// Shows the task's groups and offers the farm's other groups in the search.
        /// </summary>
        public async Task SetGroups()
        {
            var result = await AppServices.DataService.GetSearchEntities();
            _groups = result.SucessWithData
                ? result.Data.Result?.Where(e => e.EntityType == EntityTypes.Group).ToList() ?? new List<SearchEntity>()
                : new List<SearchEntity>();

            RefreshGroupItems();

            if (GroupIdAutoCompleteSearchModel != null)
            {
                GroupIdAutoCompleteSearchModel.SelectedItemChanged -= OnGroupSelected;
            }

            GroupIdAutoCompleteSearchModel = new AutoCompleteSearchModel<SearchEntity>(false)
            {
                Mode = SearchMode.StartWith,
                SuggestionsList = GetSuggestionsList()
            };
            GroupIdAutoCompleteSearchModel.SelectedItemChanged += OnGroupSelected;
        }

        public void Clear()
        {
            _sortingTaskViewModel.SortingTaskModel.Groups?.Clear();
            RefreshGroupItems();
            if (GroupIdAutoCompleteSearchModel != null)
            {
                GroupIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsList();
                GroupIdAutoCompleteSearchModel.Reset();
            }
        }

        public void SetTexts(SchedulerTaskType value)
        {
            Header = TextSource[$"SortingTask_{value}_GroupsHeader"];
            Hint = TextSource[$"SortingTask_{value}_GroupsHint"];
        }

        private void OnGroupSelected(SelectItemModel<SearchEntity> item)
        {
            if (item?.Model == null)
            {
                return;
            }

            var groups = _sortingTaskViewModel.SortingTaskModel.Groups ?? (_sortingTaskViewModel.SortingTaskModel.Groups = new List<int>());
            if (!groups.Contains(item.Model.EntityId))
            {
                groups.Add(item.Model.EntityId);
            }

            RefreshGroupItems();
            GroupIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsList();
            GroupIdAutoCompleteSearchModel.Reset();
            AppServices.ApplicationProvider.HideKeyBoard();
            _sortingTaskViewModel.ValidateSave();
        }

        private void OnRemoveGroup(GroupItem group)
        {
            if (group == null)
            {
                return;
            }

            _sortingTaskViewModel.SortingTaskModel.Groups?.Remove(group.Id);
            RefreshGroupItems();
            GroupIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsList();
            GroupIdAutoCompleteSearchModel.Reset();
            _sortingTaskViewModel.ValidateSave();
        }

        private void RefreshGroupItems()
        {
            var groupIds = _sortingTaskViewModel.SortingTaskModel.Groups ?? new List<int>();
            GroupItems = new ObservableCollection<GroupItemWrapper<SortingTaskAddGroupsViewModel>>(
                groupIds.Select(id => new GroupItemWrapper<SortingTaskAddGroupsViewModel>(new GroupItem
                {
                    Id = id,
                    Name = _groups.FirstOrDefault(g => g.EntityId == id)?.EntityName?.DisplayValue,
                    EnableDelete = !IsViewOnlyUser
                }, this)));
            NeedToRefreshGroupItems = true;
        }

        /// <summary>
        /// Groups already in the task are left out of the suggestions.
        /// </summary>
        private List<SelectItemModel<SearchEntity>> GetSuggestionsList()
        {
            var chosen = _sortingTaskViewModel.SortingTaskModel.Groups ?? new List<int>();
            var available = _groups.Where(g => !chosen.Contains(g.EntityId)).ToList();
            return SearchHelper.GetSearchSuggestions(available, g => g.EntityName?.DisplayValue);
        }
    }
}
