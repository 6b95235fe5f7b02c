/*
 * Keeps the task's chosen groups as entity ids in SortingTaskModel.Groups and shows them as
 * removable GroupItem rows. The overrides plug group specifics into the shared base: ChosenKeys
 * points at the model's list, SearchModel at this view's search box, and KeyOf turns a search
 * entity into its id. RemoveKey is fed the row's id. SetGroups loads only entities of the Group
 * type. SetTexts adapts the section's header and hint to the task's type. RefreshItems rebuilds
 * the rows from the stored ids, looking up each name in Entities.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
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
    public class SortingTaskAddGroupsViewModel : BaseSortingTaskAddItemsViewModel<int>, ISortingTaskAddGroupsViewModel
    {
        /// <summary>
        /// Header and Hint are filled only by SetTexts. They stay null until it is called.
        /// </summary>
        private string _header;
        private string _hint;
        /// <summary>
        /// Raised to true after every rebuild of the rows, for the view to pick up. Nothing here
        /// sets it back to false.
        /// </summary>
        private bool _needToRefreshGroupItems;
        private AutoCompleteSearchModel<SearchEntity> _groupIdAutoCompleteSearchModel;
        private ObservableCollection<GroupItemWrapper<SortingTaskAddGroupsViewModel>> _groupItems;
        private bool _hasGroupItems;
        private ICommand _removeGroupCommand;

        public SortingTaskAddGroupsViewModel(ISortingTaskViewModel sortingTaskViewModel)
            : base(sortingTaskViewModel)
        {
            // Starting with an empty collection gives the view a non-null list and leaves
            // HasGroupItems false until groups are loaded.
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
                // HasGroupItems follows only whole-collection replacement. RefreshItems always
                // replaces the collection, so the flag stays correct.
                HasGroupItems = _groupItems != null && _groupItems.Any();
            }
        }

        public bool HasGroupItems
        {
            get => _hasGroupItems;
            set => SetProperty(ref _hasGroupItems, value);
        }

        /// <summary>
        /// Created on first use and reused afterwards.
        /// </summary>
        public ICommand RemoveGroupCommand => _removeGroupCommand ?? (_removeGroupCommand = new MvxCommand<GroupItem>(OnRemoveGroup));

        /// <summary>
        /// Shows the task's groups and offers the farm's other groups in the search.
        /// </summary>
        public Task SetGroups() => LoadEntities(e => e.EntityType == EntityTypes.Group, false);

        /// <summary>
        /// The text keys are built from the task type. Example: Groups reads
        /// "SortingTask_Groups_GroupsHeader" and "SortingTask_Groups_GroupsHint".
        /// </summary>
        public void SetTexts(SchedulerTaskType value)
        {
            Header = TextSource[$"SortingTask_{value}_GroupsHeader"];
            Hint = TextSource[$"SortingTask_{value}_GroupsHint"];
        }

        /// <summary>
        /// Reads and writes the model's own list, so edits land directly in
        /// SortingTaskModel.Groups. A null list there is shown as empty.
        /// </summary>
        protected override List<int> ChosenKeys
        {
            get => SortingTaskViewModel.SortingTaskModel.Groups;
            set => SortingTaskViewModel.SortingTaskModel.Groups = value;
        }

        protected override AutoCompleteSearchModel<SearchEntity> SearchModel
        {
            get => GroupIdAutoCompleteSearchModel;
            set => GroupIdAutoCompleteSearchModel = value;
        }

        /// <summary>
        /// Groups are kept by id.
        /// </summary>
        protected override int KeyOf(SearchEntity entity) => entity.EntityId;

        /// <summary>
        /// Removal goes by id because ids are the stored keys.
        /// </summary>
        private void OnRemoveGroup(GroupItem group)
        {
            if (group == null)
            {
                return;
            }

            RemoveKey(group.Id);
        }

        protected override void RefreshItems()
        {
            // A null list on the model shows as no rows.
            var groupIds = ChosenKeys ?? new List<int>();
            // Every stored id becomes a row, even when no loaded entity matches it; such a row has
            // a null name. Example: ids [4, 9] with entity 4 named "Heifers" give rows (4,
            // Heifers) and (9, no name). View-only users get rows they cannot delete.
            GroupItems = new ObservableCollection<GroupItemWrapper<SortingTaskAddGroupsViewModel>>(
                groupIds.Select(id => new GroupItemWrapper<SortingTaskAddGroupsViewModel>(new GroupItem
                {
                    Id = id,
                    Name = Entities.FirstOrDefault(g => g.EntityId == id)?.EntityName?.DisplayValue,
                    EnableDelete = !IsViewOnlyUser
                }, this)));
            NeedToRefreshGroupItems = true;
        }
    }
}
