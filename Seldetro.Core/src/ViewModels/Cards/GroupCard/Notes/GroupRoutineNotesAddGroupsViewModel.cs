/*
 * Keeps the note's group list and a group search box in step. SetGroups takes the candidate
 * groups, narrows them to the white list, seeds the rows from the note held by the parent view
 * model, and builds a new search whose suggestions leave out the listed groups. Picking a
 * suggestion adds a row and rebuilds the suggestions without it. Removing a row rebuilds the
 * collection and offers that group again. HasGroupItems follows the rows so the view can react
 * when the list is empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.WorkingList;
using Seldetro.Core.Models.WorkingList.Wrappers;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.Cards.GroupCard.Notes
{
    /// <summary>
    /// The groups a routine note is for: picked from the farm's groups through a search box and
    /// shown as a removable list. When a white list is given, only its groups can be picked.
    /// </summary>
    [Versioning(ViewModelType.GroupRoutineNotesAddGroupsViewModel, "1.0")]
    public class GroupRoutineNotesAddGroupsViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// The note's groups are only read here, to seed the rows.
        /// </summary>
        private readonly GroupRoutineNoteViewModel _groupRoutineNoteViewModel;
        /// <summary>
        /// Candidate groups after the white-list filter. It stays empty until SetGroups runs.
        /// </summary>
        private List<SearchEntity> _groups = new List<SearchEntity>();
        private AutoCompleteSearchModel<SearchEntity> _groupIdAutoCompleteSearchModel;
        private ObservableCollection<GroupItemWrapper<GroupRoutineNotesAddGroupsViewModel>> _groupsItems;
        private bool _hasGroupItems;
        private ICommand _removeGroupCommand;

        public GroupRoutineNotesAddGroupsViewModel(GroupRoutineNoteViewModel groupRoutineNoteViewModel)
        {
            _groupRoutineNoteViewModel = groupRoutineNoteViewModel;
            GroupsItems = new ObservableCollection<GroupItemWrapper<GroupRoutineNotesAddGroupsViewModel>>();
        }

        public AutoCompleteSearchModel<SearchEntity> GroupIdAutoCompleteSearchModel
        {
            get => _groupIdAutoCompleteSearchModel;
            set => SetProperty(ref _groupIdAutoCompleteSearchModel, value);
        }

        public ObservableCollection<GroupItemWrapper<GroupRoutineNotesAddGroupsViewModel>> GroupsItems
        {
            get => _groupsItems;
            set
            {
                SetProperty(ref _groupsItems, value);
                // This is recalculated only when the collection is replaced, not on Add, so
                // OnGroupSelected sets the flag itself.
                HasGroupItems = _groupsItems != null && _groupsItems.Any();
            }
        }

        public bool HasGroupItems
        {
            get => _hasGroupItems;
            set => SetProperty(ref _hasGroupItems, value);
        }

        /// <summary>
        /// The command receives the GroupItem, not its wrapper, and removes rows by its Id.
        /// </summary>
        public ICommand RemoveGroupCommand => _removeGroupCommand ?? (_removeGroupCommand = new MvxCommand<GroupItem>(OnRemoveGroup));

        /// <summary>
        /// Starts from the note's own groups; the search offers the other groups.
        /// </summary>
        public Task SetGroups(List<SearchEntity> groups, List<LightGroupModel> groupWhiteList)
        {
            _groups = groups ?? new List<SearchEntity>();
            // A null or empty white list leaves every group available. For example, white list ids
            // {2, 3} and groups {1, 2, 4} leave only group 2.
            if (groupWhiteList != null && groupWhiteList.Any())
            {
                _groups = _groups.Where(g => groupWhiteList.Any(w => w.Id == g.EntityId)).ToList();
            }

            // The note's existing groups can be removed only by users who are not view-only.
            var selectedGroups = _groupRoutineNoteViewModel.GroupRoutineNote?.Groups ?? new List<LightGroupModel>();
            // The rows are set before the search is built, because GetSuggestionsList leaves out
            // groups that are already listed.
            GroupsItems = new ObservableCollection<GroupItemWrapper<GroupRoutineNotesAddGroupsViewModel>>(
                selectedGroups.Select(g => new GroupItemWrapper<GroupRoutineNotesAddGroupsViewModel>(new GroupItem
                {
                    Id = g.Id,
                    Name = g.Name,
                    EnableDelete = !IsViewOnlyUser
                }, this)));

            if (GroupIdAutoCompleteSearchModel != null)
            {
                // Detaching from the old search model keeps a repeated SetGroups from leaving the
                // handler on a replaced model.
                GroupIdAutoCompleteSearchModel.SelectedItemChanged -= OnGroupSelected;
            }

            GroupIdAutoCompleteSearchModel = new AutoCompleteSearchModel<SearchEntity>(false)
            {
                Mode = SearchMode.StartWith,
                SuggestionsList = GetSuggestionsList()
            };
            GroupIdAutoCompleteSearchModel.SelectedItemChanged += OnGroupSelected;

            // All the work is synchronous, so the method returns a completed task.
            return Task.CompletedTask;
        }

        private void OnGroupSelected(SelectItemModel<SearchEntity> item)
        {
            // A null selection, or one without a model, is ignored.
            if (item?.Model == null)
            {
                return;
            }

            GroupsItems.Add(new GroupItemWrapper<GroupRoutineNotesAddGroupsViewModel>(new GroupItem
            {
                Id = item.Model.EntityId,
                Name = item.Model.EntityName?.DisplayValue,
                EnableDelete = true
            }, this));
            HasGroupItems = true;

            // The row is added first so the rebuilt suggestions leave out the group just picked.
            // Reset then clears the search box.
            GroupIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsList();
            GroupIdAutoCompleteSearchModel.Reset();
            AppServices.ApplicationProvider.HideKeyBoard();
        }

        private void OnRemoveGroup(GroupItem group)
        {
            if (group == null)
            {
                return;
            }

            // The rows are replaced by a filtered copy so the setter updates HasGroupItems. Every
            // row with that Id is dropped.
            GroupsItems = new ObservableCollection<GroupItemWrapper<GroupRoutineNotesAddGroupsViewModel>>(GroupsItems.Where(g => g.Group.Id != group.Id));
            GroupIdAutoCompleteSearchModel.SuggestionsList = GetSuggestionsList();
            GroupIdAutoCompleteSearchModel.Reset();
        }

        /// <summary>
        /// Groups already in the list are left out of the suggestions.
        /// </summary>
        private List<SelectItemModel<SearchEntity>> GetSuggestionsList()
        {
            // Rows and groups are matched on row Id against EntityId. For example, groups {1, 2,
            // 3} with row 2 suggest {1, 3}. A note group outside the white list stays in the rows
            // but is never suggested.
            var available = _groups.Where(g => !GroupsItems.Any(i => i.Group.Id == g.EntityId)).ToList();
            return SearchHelper.GetSearchSuggestions(available, g => g.EntityName?.DisplayValue);
        }
    }
}
