/*
 * Shows one week of the sorting schedule. Initialize loads the search entities once and keeps a
 * map from group entity id to display name; shift dialogs use it to name groups. Each time the
 * screen shows, LoadWeek fetches the tasks for the stored week offset. It builds one row per day
 * and shift: seven days times the shifts in the sorting gate metadata. The week commands call
 * LoadWeek with an offset one less, one more or zero. Selecting a row fetches that shift's full
 * sorting tasks and publishes a ShiftDialogViewModel through CurrentDialogViewModel, which
 * OnNavigateFrom clears.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.Models.SortingGate.Wrappers;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.SortingGate.SortingScheduler
{
    /// <summary>
    /// The sorting gate's week: each day's shifts with the tasks that sort on them. The week is
    /// moved back and forth from the current one; a shift opens its dialog with its tasks.
    /// </summary>
    [Versioning(ViewModelType.SortingSchedulerViewModel, "1.0")]
    public class SortingSchedulerViewModel : BaseViewModel<InitParams>, IViewModelWithDialog
    {
        /// <summary>
        /// Weeks away from the current one: 0 is this week, -1 the week before. Only a successful
        /// LoadWeek changes it.
        /// </summary>
        private int _relativeWeek;
        private string _weekTitle;
        private List<SchedulerShiftWrapper> _shifts = new List<SchedulerShiftWrapper>();
        private IDialogViewModel _currentDialogViewModel;
        /// <summary>
        /// Group entity id to display name, filled by Initialize. It stays empty when that load
        /// fails.
        /// </summary>
        private Dictionary<int, string> _groupNames = new Dictionary<int, string>();
        private ICommand _previousWeekCommand;
        private ICommand _nextWeekCommand;
        private ICommand _currentWeekCommand;
        private ICommand _selectShiftCommand;

        public string WeekTitle
        {
            get => _weekTitle;
            set => SetProperty(ref _weekTitle, value);
        }

        /// <summary>
        /// Computed from _relativeWeek, so LoadWeek raises its change by hand.
        /// </summary>
        public bool IsCurrentWeek => _relativeWeek == 0;

        public List<SchedulerShiftWrapper> Shifts
        {
            get => _shifts;
            set => SetProperty(ref _shifts, value);
        }

        public IDialogViewModel CurrentDialogViewModel
        {
            get => _currentDialogViewModel;
            set => SetProperty(ref _currentDialogViewModel, value);
        }

        /// <summary>
        /// The offsets count from the last loaded week, so from week -1 this asks for week -2.
        /// </summary>
        public ICommand PreviousWeekCommand => _previousWeekCommand ?? (_previousWeekCommand = new MvxAsyncCommand(() => LoadWeek(_relativeWeek - 1)));

        public ICommand NextWeekCommand => _nextWeekCommand ?? (_nextWeekCommand = new MvxAsyncCommand(() => LoadWeek(_relativeWeek + 1)));

        public ICommand CurrentWeekCommand => _currentWeekCommand ?? (_currentWeekCommand = new MvxAsyncCommand(() => LoadWeek(0)));

        public ICommand SelectShiftCommand => _selectShiftCommand ?? (_selectShiftCommand = new MvxAsyncCommand<SchedulerShiftWrapper>(OpenShift));

        public override async Task Initialize()
        {
            await base.Initialize();
            AppServices.AnalyticBizModelProvider.TrackView(AppConsts.AnalyticKeys.ViewSortingGateScheduler);

            var entities = await AppServices.DataService.GetSearchEntities();
            if (entities.SucessWithData && entities.Data.Result != null)
            {
                // Entities that share an id keep the first one's name, so ToDictionary never meets
                // a duplicate key.
                _groupNames = entities.Data.Result.Where(e => e.EntityType == EntityTypes.Group)
                    .GroupBy(e => e.EntityId)
                    .ToDictionary(g => g.Key, g => g.First().EntityName?.DisplayValue);
            }
        }

        /// <summary>
        /// The week is read again each time the screen shows, so a task saved or deleted in its
        /// editor shows on return.
        /// </summary>
        public override void OnNavigateTo()
        {
            base.OnNavigateTo();
            Title = TextSource["Menu_SortingScheduler"];
            // Not awaited, so the screen shows while the week loads. LoadWeek catches and logs its
            // own exceptions.
            _ = LoadWeek(_relativeWeek);
        }

        /// <summary>
        /// Drops the shift dialog, so it is not shown again when the screen is back.
        /// </summary>
        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            CurrentDialogViewModel = null;
        }

        private async Task LoadWeek(int relativeWeek)
        {
            try
            {
                IsLoading = true;
                var result = await AppServices.DataService.GetSortingGateSchedulerData(relativeWeek);
                if (!result.SucessWithData)
                {
                    AppServices.LogService.Error("API", result.ErrorMessage);
                    return;
                }

                // Set only after the fetch succeeded, so a failed move leaves the screen on the
                // week it was showing.
                _relativeWeek = relativeWeek;
                var now = SchedulerHelper.GetServerNowTime();
                // The server's start date is used when given; otherwise the start is worked out
                // from server time and the offset.
                var weekStart = result.Data.StartDate ?? SchedulerHelper.GetWeekStart(now, relativeWeek);
                // Shifts come from the sorting gate metadata held by the login service. With none,
                // the week has no rows.
                var shifts = AppServices.LoginService.SortingGateMetaData?.Shifts ?? new List<SortingShiftModel>();
                var tasks = result.Data.SchedulerTasks ?? new List<SchedulerTaskModel>();

                WeekTitle = $"{Format(weekStart)} - {Format(weekStart.AddDays(6))}";
                // Rows go day by day, each day's shifts in metadata order. With 3 shifts that is
                // 21 rows, and the fifth row is the second day's second shift.
                Shifts = Enumerable.Range(0, 7).Select(d => weekStart.AddDays(d))
                    .SelectMany(day => shifts.Select(shift => new SchedulerShiftWrapper(day, shift,
                        tasks.Where(t => t.Date?.Date == day && t.ShiftId == shift.ShiftId).ToList(),
                        SchedulerHelper.GetShiftTimeType(day, shift, shifts, now),
                        $"{TextSource[$"DayOfWeek_Short_Day{(int)day.DayOfWeek + 1}"]} {Format(day)} | {shift.Name}")))
                    .ToList();
                // Raised after Shifts and WeekTitle, once _relativeWeek holds the new offset.
                await RaisePropertyChanged(() => IsCurrentWeek);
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

        private string Format(DateTime date) => AppServices.DateTimeProvider.GetDateTimeFormatted(date, "dd/MM/yyyy");

        private async Task OpenShift(SchedulerShiftWrapper shift)
        {
            if (shift == null)
            {
                return;
            }

            var sortingTasks = new List<SortingTaskModel>();
            // A shift with no tasks skips the request and opens with an empty task list.
            if (shift.Tasks.Any())
            {
                var result = await AppServices.DataService.GetSortingTasks(shift.Tasks.Select(t => t.Id.ToString()).ToList());
                if (!result.SucessWithData)
                {
                    AppServices.LogService.Error("API", result.ErrorMessage);
                    // A failed fetch is logged and no dialog opens.
                    return;
                }

                // A reply with a null task list keeps the empty list.
                sortingTasks = result.Data.SortingTasks ?? sortingTasks;
            }

            // Group ids missing from the map show as the number itself.
            var shiftDialogViewModel = new ShiftDialogViewModel(shift.Tasks, id => _groupNames.TryGetValue(id, out var name) ? name : id.ToString())
            {
                ShiftId = shift.Shift.ShiftId,
                ShiftDate = shift.Date,
                CurrentDate = SchedulerHelper.GetServerNowTime(),
                IsPastShift = shift.TimeType == ShiftTimeType.Past,
                Title = shift.Title,
                GroupedTasks = new ObservableCollection<SortingTaskModel>(sortingTasks)
            };
            // Initialized before it is published, so the view gets a dialog that is already set
            // up.
            await shiftDialogViewModel.Initialize();
            CurrentDialogViewModel = shiftDialogViewModel;
        }
    }
}
