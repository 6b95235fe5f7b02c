/*
 * Edits an LedWorkingListModel through bindable state. Initialize builds the weekday, report,
 * group and animal check lists, marks what the task already has, and then sets the name, times and
 * mode. Every change to a time, the mode, a day or a pick runs ValidateSave, which also refreshes
 * DaysOfWeek from the day list and sets IsSaveEnabled. Save turns the state into a by-animals or
 * by-groups API model, creates or edits it through the data service and closes on success; Delete
 * shows a confirmation that runs DeleteLedTask.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Filters;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.SortingGate.Wrappers;
using Seldetro.Core.Models.WorkingList;
using Seldetro.Core.Models.WorkingList.ApiModels;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared;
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
    /// <summary>
    /// Creates an LED task, or edits the one passed in: by report (the report, the groups, none
    /// meaning all, and the weekdays) or by animals (a name and the animals), lit from the start to
    /// the end time. Save needs both times and, by report, a report and a weekday, by animals, an
    /// animal.
    /// </summary>
    [Versioning(ViewModelType.LedWorkingListCreateViewModel, "1.0")]
    public class LedWorkingListCreateViewModel : BaseViewModel<LedWorkingListCreateParams>, ILedWorkingListCreateViewModel, ITaskRepeatDaysViewModel
    {
        #region Fields

        private bool _isByAnimals;
        private string _name;
        private string _startTime;
        private string _endTime;
        private bool _isSaveEnabled;
        private IDialogViewModel _currentDialogViewModel;
        private ICommand _clickOnDayOfWeekCommand;
        private ICommand _selectReportCommand;
        private ICommand _selectItemCommand;
        private ICommand _saveCommand;
        private ICommand _deleteCommand;

        #endregion

        #region Properties

        /// <summary>
        /// The task being edited, or a new enabled by-groups task; CreateApiModel takes its id,
        /// active flag, dates and carried values from it.
        /// </summary>
        public LedWorkingListModel LedTask { get; set; }

        /// <summary>
        /// Selected day numbers from 1 to 7, rebuilt by ValidateSave from DaysOfWeekList.
        /// </summary>
        public List<int> DaysOfWeek { get; set; } = new List<int>();

        public bool IsEditMode => NavigationParameter?.LedModel != null;

        /// <summary>
        /// Needs an existing task that allows deletion and a user who is not view-only.
        /// </summary>
        public bool IsDeleteVisible => IsEditMode && LedTask.IsDeleteable && !IsViewOnlyUser;

        public bool IsByAnimals
        {
            get => _isByAnimals;
            set
            {
                SetProperty(ref _isByAnimals, value);
                ValidateSave();
            }
        }

        public string Name
        {
            get => _name;
            // Name does not run ValidateSave, because Save never requires it; only the by-animals
            // model uses it.
            set => SetProperty(ref _name, value);
        }

        /// <summary>
        /// Times are typed as hh:mm.
        /// </summary>
        public string StartTime
        {
            get => _startTime;
            set
            {
                SetProperty(ref _startTime, value);
                ValidateSave();
            }
        }

        public string EndTime
        {
            get => _endTime;
            set
            {
                SetProperty(ref _endTime, value);
                ValidateSave();
            }
        }

        public ObservableCollection<FilterCheckListItem> Reports { get; } = new ObservableCollection<FilterCheckListItem>();

        public ObservableCollection<FilterCheckListItem> Groups { get; } = new ObservableCollection<FilterCheckListItem>();

        public ObservableCollection<FilterCheckListItem> Animals { get; } = new ObservableCollection<FilterCheckListItem>();

        public ObservableCollection<DayOfWeekWrapper<ITaskRepeatDaysViewModel>> DaysOfWeekList { get; } = new ObservableCollection<DayOfWeekWrapper<ITaskRepeatDaysViewModel>>();

        public bool IsSaveEnabled
        {
            get => _isSaveEnabled;
            set => SetProperty(ref _isSaveEnabled, value);
        }

        /// <summary>
        /// Setting it shows the delete confirmation.
        /// </summary>
        public IDialogViewModel CurrentDialogViewModel
        {
            get => _currentDialogViewModel;
            set => SetProperty(ref _currentDialogViewModel, value);
        }

        #region Commands

        /// <summary>
        /// Each day toggles on its own; ValidateSave then recounts DaysOfWeek.
        /// </summary>
        public ICommand ClickOnDayOfWeekCommand => _clickOnDayOfWeekCommand ?? (_clickOnDayOfWeekCommand =
            new MvxCommand<DayOfWeekWrapper<ITaskRepeatDaysViewModel>>(day => Toggle(day, d => d.IsSelected = !d.IsSelected)));

        /// <summary>
        /// One report at a time: picking a report leaves it the only one selected.
        /// </summary>
        public ICommand SelectReportCommand => _selectReportCommand ?? (_selectReportCommand =
            new MvxCommand<FilterCheckListItem>(report => Toggle(report, r => { foreach (var item in Reports) item.IsSelected = item == r; })));

        /// <summary>
        /// Groups and animals are picked and unpicked one by one.
        /// </summary>
        public ICommand SelectItemCommand => _selectItemCommand ?? (_selectItemCommand =
            new MvxCommand<FilterCheckListItem>(item => Toggle(item, i => i.IsSelected = !i.IsSelected)));

        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new MvxAsyncCommand(OnSave));

        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new MvxCommand(OnDelete));

        #endregion

        #endregion

        #region Lifecycle

        public override async Task Initialize()
        {
            await base.Initialize();

            // Without a passed model, a new enabled by-groups task is edited, so IsEditMode stays
            // false and Save creates a task.
            LedTask = NavigationParameter?.LedModel ?? new LedWorkingListModel(new LedWorkingListApiByGroupsModel { IsEnabled = true });
            Title = IsEditMode ? LedTask.Name : TextSource["LedWorkingList_Title"];
            DaysOfWeek = LedTask.WeekDays ?? new List<int>();

            // Days are numbered 1 to 7, and each is labelled from its DayOfWeek_Short_Day text
            // key.
            for (var day = 1; day <= 7; day++)
            {
                DaysOfWeekList.Add(new DayOfWeekWrapper<ITaskRepeatDaysViewModel>(day, TextSource[$"DayOfWeek_Short_Day{day}"], this) { IsSelected = DaysOfWeek.Contains(day) });
            }

            // The task's current report starts selected.
            foreach (var report in NavigationParameter?.Metadata?.Reports ?? new List<WorkingListReportModel>())
            {
                Reports.Add(new FilterCheckListItem { Key = report.Id.ToString(), Title = TextSource[report.Name], IsSelected = report.Id == LedTask.ReportId });
            }

            IsLoading = true;
            try
            {
                var search = await AppServices.DataService.GetSearchEntities();
                // A failed search leaves both the animal list and the group list empty.
                var entities = search != null && search.SucessWithData ? search.Data.Result : new List<Models.Search.SearchEntity>();
                foreach (var entity in entities)
                {
                    var item = new FilterCheckListItem { Key = entity.EntityId.ToString(), Title = entity.EntityName.DisplayValue };
                    // Entities that are neither animals nor groups are dropped.
                    if (entity.IsAnimal)
                    {
                        // A task without an animal list starts with no animal selected.
                        item.IsSelected = LedTask.Animals?.Any(a => a.Id == entity.EntityId) == true;
                        Animals.Add(item);
                    }
                    else if (entity.EntityType == EntityTypes.Group)
                    {
                        item.IsSelected = LedTask.Groups?.Any(g => g.Id == entity.EntityId) == true;
                        Groups.Add(item);
                    }
                }
            }
            finally
            {
                IsLoading = false;
            }

            // Set after the lists are filled, since each setter below runs ValidateSave against
            // them.
            Name = LedTask.AnimalTaskName;
            // hh\:mm pads the hours, so 7 hours 5 minutes shows as 07:05; a missing time stays
            // null and keeps Save disabled.
            StartTime = LedTask.StartTime?.ToString(@"hh\:mm");
            EndTime = LedTask.EndTime?.ToString(@"hh\:mm");
            // Any animal list, even an empty one, opens the task in by-animals mode.
            IsByAnimals = LedTask.Animals != null;
        }

        #endregion

        #region Public Methods

        public void ValidateSave()
        {
            // Refreshed first, so both the check below and CreateApiModel see the current days.
            DaysOfWeek = DaysOfWeekList.Where(d => d.IsSelected).Select(d => d.Day).ToList();
            // Example: by report, with start 06:00, end 18:30 and a report picked but no day, Save
            // stays disabled; by animals, days are not checked.
            var hasTimes = TryParseTime(StartTime, out _) && TryParseTime(EndTime, out _);
            IsSaveEnabled = hasTimes && (IsByAnimals
                ? Animals.Any(a => a.IsSelected)
                : Reports.Any(r => r.IsSelected) && DaysOfWeek.Any());
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shared by the pick commands: a null item is ignored, and every change is followed by
        /// ValidateSave.
        /// </summary>
        private void Toggle<T>(T item, Action<T> change)
        {
            if (item == null)
            {
                return;
            }

            change(item);
            ValidateSave();
        }

        private static bool TryParseTime(string text, out TimeSpan time) =>
            TimeSpan.TryParseExact(text ?? string.Empty, @"h\:mm", null, out time);

        private LedWorkingListApiModel CreateApiModel()
        {
            LedWorkingListApiModel model;
            if (IsByAnimals)
            {
                // Keys were written from entity ids, so int.Parse reads them back; a task without
                // a start date starts today, and its repeat days are kept unchanged.
                model = new LedWorkingListApiByAnimalsModel
                {
                    Name = Name,
                    Animals = Animals.Where(a => a.IsSelected).Select(a => new LightAnimalModel { Id = int.Parse(a.Key), AnimalName = a.Title }).ToList(),
                    StartDate = LedTask.StartDate ?? DateTime.Today,
                    RepeatDays = LedTask.RepeatDays
                };
            }
            else
            {
                // Save only runs with a report selected in this mode, so First finds one; the
                // quick filter value is carried over from the task.
                model = new LedWorkingListApiByGroupsModel
                {
                    ReportId = int.Parse(Reports.First(r => r.IsSelected).Key),
                    QuickFilterValue = LedTask.QuickFilterValue,
                    Groups = Groups.Where(g => g.IsSelected).Select(g => new LightGroupModel { Id = int.Parse(g.Key), Name = g.Title }).ToList(),
                    WeekDays = DaysOfWeek
                };
            }

            // The parse results are not checked, since Save is only enabled when both times parse.
            TryParseTime(StartTime, out var start);
            TryParseTime(EndTime, out var end);
            model.Id = LedTask.Id;
            // IsEnabled follows the task's IsActive.
            model.IsEnabled = LedTask.IsActive;
            model.StartTime = start;
            model.EndTime = end;
            return model;
        }

        private async Task OnSave()
        {
            // Stops the command from running while the form is incomplete.
            if (!IsSaveEnabled)
            {
                return;
            }

            try
            {
                IsLoading = true;
                var model = CreateApiModel();
                var result = IsEditMode
                    ? await AppServices.DataService.EditLedTask(model)
                    : await AppServices.DataService.CreateNewLedTask(model);

                // On failure the error is shown and the screen stays open for another try.
                if (result == null || result.HasError)
                {
                    AppServices.NotifyUserProvider.ShowError(TextSource["General_Failed"], ErrorHelper.SetError(result?.ErrorMessage));
                    return;
                }

                await AppServices.NavigationService.CloseViewModel(this);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void OnDelete()
        {
            // A task with no id has nothing to delete.
            if (LedTask.Id.HasValue)
            {
                // DeleteLedTask is handed to the confirmation dialog together with the task id.
                CurrentDialogViewModel = new DeleteDialogViewModel(WorkingListType.Led, LedTask.Id.Value, DeleteLedTask);
            }
        }

        private async Task DeleteLedTask(int ledTaskId)
        {
            try
            {
                IsLoading = true;
                // The call's result is not inspected; the screen closes once the call completes,
                // while an exception skips the close.
                await AppServices.DataService.DeleteLedTask(ledTaskId);
            }
            finally
            {
                IsLoading = false;
            }

            await AppServices.NavigationService.CloseViewModel(this);
        }

        #endregion
    }
}
