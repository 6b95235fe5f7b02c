/*
 * Shows the sorting tasks of one shift in a dialog and opens the matching task screen, or a
 * new-task screen, when the user picks one. The constructor indexes the scheduler tasks by their
 * id as a string. Initialize then fills each grouped task's name, colour, icon, subtitle and
 * joined names from the scheduler task with the same id. Both commands set NeedToCloseDialog
 * before navigating, and both carry the shift's Title onward.
 */
using System;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Extensions;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using MvvmCross.Commands;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Seldetro.Core.Interfaces;

namespace Seldetro.Core.ViewModels.SortingGate.SortingScheduler
{
    [Versioning(ViewModelType.ShiftDialogViewModel, "1.0")]
    public class ShiftDialogViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        public int ShiftId { get; set; }
        
        public bool IsPastShift { get; set; }

        private readonly Func<int, string> _getGroupNameFunc;
        private bool _needToCloseDialog;
        
        /// <summary>
        /// Must be assigned before Initialize runs, since Initialize iterates it directly.
        /// </summary>
        private ObservableCollection<SortingTaskModel> _groupedTasks;
        public ObservableCollection<SortingTaskModel> GroupedTasks
        {
            get => _groupedTasks;
            set
            {
                _groupedTasks = value;
                RaisePropertyChanged(() => GroupedTasks);
            }
        }

        public Dictionary<string, SchedulerTaskModel> SchedulerModels { get; set; }

        public bool NeedToCloseDialog
        {
            get => _needToCloseDialog;
            set
            {
                _needToCloseDialog = value;
                RaisePropertyChanged(() => NeedToCloseDialog);
            }
        }

        /// <summary>
        /// ToDictionary throws if two scheduler tasks share an Id, so the input ids must be
        /// distinct.
        /// </summary>
        public ShiftDialogViewModel(IEnumerable<SchedulerTaskModel> schedulerTaskList,
            Func<int, string> getGroupNameFunc)
        {
            _getGroupNameFunc = getGroupNameFunc;
            SchedulerModels = schedulerTaskList.ToDictionary(key => key.Id.ToString(), value => value);
        }
        
        public DateTime ShiftDate { get; set; }
        public DateTime CurrentDate { get; set; }

        private bool _isNewTaskAvailable;
        public bool IsNewTaskAvailable
        {
            get => _isNewTaskAvailable;
            set => SetProperty(ref _isNewTaskAvailable, value);
        }

        private ICommand _newTaskCommand;
        public ICommand NewTaskCommand
        {
            get
            {
                // Built once on first read and reused after that; the dialog is asked to close
                // before the new-task screen is opened.
                _newTaskCommand = _newTaskCommand ?? new MvxAsyncCommand(async () =>
                {
                    NeedToCloseDialog = true;
                    var newSchedulerTask = SchedulerHelper.CreateNewSchedulerTask(ShiftId, ShiftDate, Title, CurrentDate);
                    await AppServices.NavigationService.NavigateToView(ViewModelType.NewSortingTaskViewModel, newSchedulerTask);
                      
                });
                return _newTaskCommand;
            }
        }
        
        private ICommand _selectedActionCommand;
        public ICommand SelectedActionCommand
        {
            get
            {
                _selectedActionCommand = _selectedActionCommand ?? new MvxAsyncCommand<SortingTaskModel>(OnSelectedActionCommand);
                return _selectedActionCommand;
            }
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            // Every grouped task's TaskId must have a scheduler task in SchedulerModels; the
            // indexer throws for a missing key.
            foreach (var task in GroupedTasks)
            {
                var schedulerTask = SchedulerModels[task.TaskId.ToString()];
                var resolved = ResolveTaskName(task, schedulerTask);
                task.TaskName = resolved;

                task.TintColor = schedulerTask.TintColor;
                task.IconName = schedulerTask.IconName;

				GetStringFromIdList(task);
			}

            // New tasks can be added only to a current or future shift, and never by a view-only
            // user.
            IsNewTaskAvailable = !IsPastShift && !IsViewOnlyUser;
        }

        /// <summary>
        /// Animals and Groups tasks without QuickSort show their own Comment; every other case
        /// shows the scheduler task's TaskName. For example, a Groups task whose Meta.QuickSort is
        /// false gets its Comment.
        /// </summary>
        private string ResolveTaskName(SortingTaskModel sortingTask, SchedulerTaskModel schedulerTask)
        {
            if (sortingTask.Type == SchedulerTaskType.Animals ||
                sortingTask.Type == SchedulerTaskType.Groups )
            {
                if (!schedulerTask.Meta.QuickSort)
                {
                    return sortingTask.Comment;
                }
            }
            return schedulerTask.TaskName;
        }

        private async Task OnSelectedActionCommand(SortingTaskModel sortingTask)
        {
			// A null selection yields TaskId 0 and key "0". That matches only if a scheduler task
			// has Id 0, so otherwise nothing happens.
			var taskId = (sortingTask?.TaskId).GetValueOrDefault().ToString();

            if (!IsViewOnlyUser && SchedulerModels.ContainsKey(taskId))
            {
				var schedulerTask = SchedulerModels[taskId];

				// The scheduler task is stamped with this shift's title and past flag before it is
				// handed to the target view model.
				NeedToCloseDialog = true;
				schedulerTask.ShiftTitle = Title;
				schedulerTask.IsPastShift = IsPastShift;

				ViewModelType? viewModelTypeOpenConfiguration = null;
				
				// Animals tasks open one of two screens depending on QuickSort. An unlisted type
				// is logged, leaves the target null and skips navigation.
				switch (schedulerTask.Type)
				{
					case SchedulerTaskType.Animals:
						if (schedulerTask.Meta.QuickSort)
							viewModelTypeOpenConfiguration = ViewModelType.QuickSortSortingTaskViewModel;
						else
							viewModelTypeOpenConfiguration = ViewModelType.AnimalsSortingTaskViewModel;
						break;

					case SchedulerTaskType.Report:
                        viewModelTypeOpenConfiguration = ViewModelType.ReportSortingTaskViewModel;
						break;

					case SchedulerTaskType.UnidentifiedAnimals:
						viewModelTypeOpenConfiguration = ViewModelType.UnidentifiedAnimalsSortingTaskViewModel;
						break;

					case SchedulerTaskType.Groups:
						viewModelTypeOpenConfiguration = ViewModelType.GroupsSortingTaskViewModel;
						break;

					default:
						AppServices.LogService.LogInfoAndBreak($"Missing SchedulerTask Type Navigation {schedulerTask.Type}");
						break;
				}
				
				if (viewModelTypeOpenConfiguration != null)
				{
					await AppServices.NavigationService.NavigateToView(viewModelTypeOpenConfiguration.Value, schedulerTask);
				}
			}
		}

        /// <summary>
        /// Sets AnimalsAsString and a localized Subtitle according to the task type. Report is
        /// treated like Groups, and UnidentifiedAnimals like Animals.
        /// </summary>
        private void GetStringFromIdList(SortingTaskModel task)
        {
            IEnumerable<string> list;

			switch (task.Type)
            {
                case SchedulerTaskType.Groups:
                case SchedulerTaskType.Report:
                    // Each group id is turned into a display name through the function supplied to
                    // the constructor.
                    list = task.Groups.Select(_getGroupNameFunc);
                    task.AnimalsAsString = string.Join(", ", list);
                    task.Subtitle = TextSource["SortingTask_Groups"];
                    break;

                case SchedulerTaskType.Animals:
                case SchedulerTaskType.UnidentifiedAnimals:
                    // A null Animals list gives an empty string instead of failing.
                    task.AnimalsAsString = string.Join(", ", task.Animals ?? new List<string>());
                    task.Subtitle = TextSource["SortingTask_Animals"];
                    break;

                default:
					AppServices.LogService.LogInfoAndBreak($"Missing SchedulerTask Type String From Id List {task.Type}");
					break;
            }
        }
    }
}
