/*
 * Shows the user's LED tasks as a list of wrapped rows. Initialize loads short weekday names and
 * task metadata at the same time, then fetches the tasks, and CreateItem turns each one into a row
 * with its display text and button visibility. Row callbacks come back into OnToggle,
 * OnWorkingListSelected and OnRemove. Toggling reloads the list, and selecting an editable task
 * opens the create/edit view with the shared metadata. Removing opens a delete dialog whose
 * confirmation deletes the task and reruns Initialize. ViewAppeared fetches again only once
 * Initialize has finished.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Led;
using Seldetro.Core.Models.WorkingList;
using Seldetro.Core.Models.WorkingList.ApiModels;
using Seldetro.Core.Models.WorkingList.Wrappers;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using Seldetro.Core.ViewModels.WorkingList.Interfaces;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.WorkingList
{
    [Versioning(ViewModelType.LedWorkingListViewModel, "1.0")]
    public class LedWorkingListViewModel : BaseViewModel<InitParams>, IWorkingListViewModel
    {
        #region Fields

        /// <summary>
        /// Set at the end of Initialize and checked by ViewAppeared, so an appearance before or
        /// during the first load does not start a second fetch.
        /// </summary>
        private bool _viewInitialized;
        /// <summary>
        /// Maps weekday numbers 1 to 7 to short localized names; CreateItem looks up each WeekDays
        /// value here, so only keys 1 to 7 exist.
        /// </summary>
        private Dictionary<int, string> _daysText;
        /// <summary>
        /// Created once per Initialize and handed to the create/edit view; its Reports give group
        /// tasks their report name and quick filter.
        /// </summary>
        private LedWorkingListMetadata _metadata;
        private bool _isRefreshing;
        private ObservableCollection<LedWorkingListItemWrapper<LedWorkingListModel>> _workingLists;
        private DeleteDialogViewModel _deleteDialogViewModel;
        private bool _isListEmpty;
        private ICommand _newWorkingListCommand;
        private ICommand _refreshCommand;
        #endregion

        #region Properties

        /// <summary>
        /// OnRefresh clears this after its fetch; the setter raises a change notification even when
        /// the value is the same.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);


            }
        }

        public ObservableCollection<LedWorkingListItemWrapper<LedWorkingListModel>> WorkingLists
        {
            get { return _workingLists; }
            set { SetProperty(ref _workingLists, value); }
        }

        public DeleteDialogViewModel DeleteDialogViewModel
        {
            get { return _deleteDialogViewModel; }
            set
            {
                SetProperty(ref _deleteDialogViewModel, value);
            }
        }

        public string ViewTitle { get; private set; }

        public bool IsListEmpty
        {
            get { return _isListEmpty; }
            set
            {
                SetProperty(ref _isListEmpty, value);
                // ShowAddNewTaskButton is computed from IsListEmpty, so it needs its own
                // notification; SetProperty raises only IsListEmpty.
                RaisePropertyChanged(() => ShowAddNewTaskButton);
            }
        }

        /// <summary>
        /// False for an empty list and for view-only users, e.g. three tasks and an editing user
        /// gives true.
        /// </summary>
        public bool ShowAddNewTaskButton => !IsListEmpty && !IsViewOnlyUser;

        #region Commands

        public ICommand NewWorkingListCommand => _newWorkingListCommand ?? (_newWorkingListCommand = new MvxAsyncCommand(OnNewWorkingList));

        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(OnRefresh));

        #endregion

        #endregion

        #region Lifecycle

        /// <summary>
        /// Refetches on each reappearance after the first load, such as returning from the
        /// create/edit view, so changes made there show up.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            if (_viewInitialized)
            {
                await FetchWorkingLists();
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // FetchWorkingLists clears this in its finally block, which ends the loading state
            // begun here.
            IsLoading = true;

            ViewTitle = TextSource["LedWorkingList_Title"];

            _metadata = new LedWorkingListMetadata();

            // Both tasks start before either is awaited, so they run concurrently; CreateItem
            // needs both _daysText and _metadata, so the fetch waits for both.
            var initDaysTextTasks = InitDaysText();
            var metadataTasks = _metadata.InitMetadata(AppServices);

            await Task.WhenAll(initDaysTextTasks, metadataTasks);

            await FetchWorkingLists();

            _viewInitialized = true;
        }

        private async Task InitDaysText()
        {
            await Task.Run(() =>
            {
                _daysText = new Dictionary<int, string>();

                // i from 0 to 6 gives keys 1 to 7 and text keys DayOfWeek_Short_Day1 to
                // DayOfWeek_Short_Day7.
                for (int i = 0; i < 7; i++)
                {
                    _daysText.Add(i + 1, TextSource[$"DayOfWeek_Short_Day{i + 1}"]);
                }
            });
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends the task's current IsActive as the enabled value, using Id 0 when the Id is
        /// missing. An error response returns without reloading; otherwise the whole list is
        /// fetched again.
        /// </summary>
        private async Task OnToggle(LedWorkingListModel workingList)
        {
            IsLoading = true;

            try
            {
                var model = new LedTaskEnabledModel() { IsEnabled = workingList.IsActive };
                var response = await AppServices.DataService.ToggleLedTaskEnabled(workingList.Id.GetValueOrDefault(), model);

                if (response.HasError)
                {
                    return;
                }

                await FetchWorkingLists();
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Opens the create/edit view with no task model, unlike OnWorkingListSelected, but with
        /// the same metadata.
        /// </summary>
        private async Task OnNewWorkingList()
        {
            var navigationParam = new LedWorkingListCreateParams
            {
                LedModel = null,
                Metadata = _metadata
            };

            await AppServices
                .NavigationService
                .NavigateToView<LedWorkingListCreateParams>(ViewModelType.LedWorkingListCreateViewModel, navigationParam);
        }

        private async Task FetchWorkingLists()
        {
            try
            {
                IsLoading = true;

                var workingListResponse = await AppServices
                    .DataService
                    .GetLedTasks();
                // A failed or data-less response replaces the list with an empty collection
                // instead of keeping the previous rows.
                if (workingListResponse.SucessWithData)
                {
                    var models = await workingListResponse.Data.GetLedWorkingListAsync();

                    WorkingLists = new ObservableCollection<LedWorkingListItemWrapper<LedWorkingListModel>>(models.Select(CreateItem));
                }
                else
                {
                    WorkingLists = new ObservableCollection<LedWorkingListItemWrapper<LedWorkingListModel>>();
                }
            }
            finally
            {
                // Computed in finally, so it matches whatever list is in place even if the request
                // throws; the exception still propagates.
                IsListEmpty = WorkingLists == null || !WorkingLists.Any();
                IsLoading = false;
            }
        }
        #region Events

        /// <summary>
        /// Group tasks get report details, a weekday text and the group label. Animal tasks get a
        /// start/repeat text and the animal label. Any other subtype gets neither.
        /// </summary>
        private LedWorkingListItemWrapper<LedWorkingListModel> CreateItem(LedWorkingListApiModel apiModel)
        {
            var workingList = new LedWorkingListModel(apiModel);
            var selectedDays = new List<string>();

            if (apiModel is LedWorkingListApiByGroupsModel byGroupsModel)
            {
                GenerateLedTaskItemForGroups(workingList);

                // Exactly seven entries count as every day. Otherwise the short names are joined
                // by commas in the order given, e.g. [1, 3] gives the texts for Day1 and Day3
                // separated by a comma.
                if (byGroupsModel.WeekDays.Count == 7)
                {
                    workingList.DisplayUnitsOfTime = TextSource["LedTask_EveryDay"];
                }
                else
                {
                    foreach (int weekDay in byGroupsModel.WeekDays)
                    {
                        selectedDays.Add(_daysText[weekDay]);
                    }

                    workingList.DisplayUnitsOfTime = string.Join(",", selectedDays);
                }

                workingList.DisplayAnimalCollectionLabel = TextSource["Led_Group"];
            }
            else if (apiModel is LedWorkingListApiByAnimalsModel)
            {
                GenerateLedTaskItemForAnimals(workingList);
                workingList.DisplayAnimalCollectionLabel = TextSource["Led_Animals"];
            }

            // View-only users never see the toggle or the row delete button, and the delete button
            // appears only for tasks that are deletable but not editable.
            var isToggleVisisble = workingList.IsSuspendable && !IsViewOnlyUser;
            var isDeleteItemVisibleInListItem = workingList.IsDeleteable && !workingList.IsEditable && !IsViewOnlyUser;

            // Each row gets the toggle, select and remove handlers of this view model as
            // callbacks.
            return new LedWorkingListItemWrapper<LedWorkingListModel>(workingList, OnToggle, OnWorkingListSelected, OnRemove)
            {
                IsToggleVisible = isToggleVisisble,
                IsDeleteItemVisibleInListItem = isDeleteItemVisibleInListItem
            };
        }

        /// <summary>
        /// With RepeatDays 3, DisplayUnitsOfTime becomes the start-at text, the date as dd/MM/yyyy
        /// and then a repeats-for part ending in "3" and the days word. With RepeatDays 0 the
        /// repeats part is empty, and Trim drops the trailing space. A negative value keeps the
        /// repeats-for label but no count.
        /// </summary>
        private void GenerateLedTaskItemForAnimals(LedWorkingListModel ledTask)
        {
            var repeatDaysText = string.Empty;
            if (ledTask.RepeatDays > 0)
            {
                repeatDaysText = $"{ledTask.RepeatDays} {TextSource["General_Days"]}";
            }

            var repeatsText = ledTask.RepeatDays != 0
                ? "| " + TextSource["LedTask_RepeatsFor"] + ": " + repeatDaysText
                : string.Empty;

            ledTask.DisplayUnitsOfTime = string.Format("{0}: {1:dd/MM/yyyy} {2}", TextSource["LedTask_StartAt"], ledTask.StartDate, repeatsText).Trim();

            // Null or empty Animals leaves DisplayAnimalCollections unchanged.
            if (ledTask.Animals != null && ledTask.Animals.Any())
            {
                ledTask.DisplayAnimalCollections = string.Join(",", ledTask.Animals.Select(g => g.AnimalName));
            }

            var taskName = ledTask.AnimalTaskName;
            SetTaskHours(ledTask);
            ledTask.Name = taskName;
        }

        /// <summary>
        /// The report is found in metadata by ReportId; if none matches, ReportName and QuickFilter
        /// stay as loaded. The quick filter is copied into a new QuickFilter instance.
        /// </summary>
        private void GenerateLedTaskItemForGroups(LedWorkingListModel ledTask)
        {
            var report = _metadata.Reports.FirstOrDefault(rpt => rpt.Id == ledTask.ReportId);
            if (report != null)
            {
                ledTask.ReportName = TextSource[report.Name];
                if (report.QuickFilter != null)
                {
                    ledTask.QuickFilter = new QuickFilter
                    {
                        Code = report.QuickFilter.Code,
                        DefaultValue = report.QuickFilter.DefaultValue
                    };
                }
            }

            if (ledTask.Groups != null && ledTask.Groups.Any())
            {
                ledTask.DisplayAnimalCollections = string.Join(", ", ledTask.Groups.Select(g => g.Name));
            }
            else
            {
                // No groups, or a null list, is shown as the all-groups text.
                ledTask.DisplayAnimalCollections = TextSource["LedTask_AllGroups"];
            }

            // The name is the localized quick filter code only when QuickFilterValue is true and a
            // QuickFilter exists; otherwise it is the report name.
            var taskName = ledTask.QuickFilterValue && ledTask.QuickFilter.IsNotNull()
                ? TextSource[ledTask.QuickFilter.Code]
                : ledTask.ReportName;
            SetTaskHours(ledTask);
            ledTask.Name = taskName;
        }

        /// <summary>
        /// Start 08:30 and end 17:00 give "08:30-17:00". A missing end gives "08:30-", and both
        /// missing give "-".
        /// </summary>
        private void SetTaskHours(LedWorkingListModel ledTask)
        {
            var startTime = ledTask.StartTime.HasValue ? ledTask.StartTime.Value.ToString(@"hh\:mm") : string.Empty;
            var endTime = ledTask.EndTime.HasValue ? ledTask.EndTime.Value.ToString(@"hh\:mm") : string.Empty;
            ledTask.Hours = startTime + "-" + endTime;
        }

        /// <summary>
        /// Selecting a task that is not editable does nothing.
        /// </summary>
        private async Task OnWorkingListSelected(LedWorkingListModel workingList)
        {
            if (workingList.IsEditable)
            {
                var navigationParam = new LedWorkingListCreateParams
                {
                    LedModel = workingList,
                    Metadata = _metadata
                };

                await AppServices
                    .NavigationService
                    .NavigateToView<LedWorkingListCreateParams>(ViewModelType.LedWorkingListCreateViewModel, navigationParam);
            }
        }

        private async Task OnRefresh()
        {
            await FetchWorkingLists();
            IsRefreshing = false;
        }

        /// <summary>
        /// A task without an Id opens no dialog. Otherwise the new dialog calls DeleteLedTask with
        /// that Id on confirmation.
        /// </summary>
        private void OnRemove(LedWorkingListModel vm)
        {
            if (vm.Id.HasValue)
            {
                DeleteDialogViewModel = new DeleteDialogViewModel(WorkingListType.Led, vm.Id.Value, DeleteLedTask);
            }
        }

        private async Task DeleteLedTask(int ledTaskId)
        {
            try
            {
                IsLoading = true;
                await AppServices.DataService.DeleteLedTask(ledTaskId);
                // Reruns the full Initialize, reloading weekday texts, metadata and the list.
                // Failures are logged and not rethrown.
                await Initialize();
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        #endregion

        #endregion
    }
}
