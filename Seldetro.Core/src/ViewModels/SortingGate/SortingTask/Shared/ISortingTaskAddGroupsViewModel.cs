/*
 * Group counterpart of the animal picker: an autocomplete search, observable group wrappers,
 * has-items and refresh flags, a remove command, an asynchronous SetGroups and Clear, plus a
 * header, a hint and SetTexts, which takes a SchedulerTaskType.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.WorkingList.Wrappers;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ISortingTaskAddGroupsViewModel
    {
        string Header { get; set; }

        string Hint { get; set; }

        bool NeedToRefreshGroupItems { get; set; }

        AutoCompleteSearchModel<SearchEntity> GroupIdAutoCompleteSearchModel { get; set; }

        ObservableCollection<GroupItemWrapper<SortingTaskAddGroupsViewModel>> GroupItems { get; set; }

        bool HasGroupItems { get; set; }

        ICommand RemoveGroupCommand { get; }

        System.Threading.Tasks.Task SetGroups();

        void Clear();

        void SetTexts(SchedulerTaskType value);
    }
}
