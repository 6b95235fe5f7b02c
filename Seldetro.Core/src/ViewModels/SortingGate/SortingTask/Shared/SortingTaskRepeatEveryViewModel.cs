/*
 * Edits the week-based repetition of a task, stored on the shared Schedule. The constructor hands
 * the base the Repeat schedule type. SetRepeatEveryMetaData fills the week-interval choices and
 * selects the stored RepeatsEvery value. It also builds seven week-day tiles marked from
 * Schedule.WeekDays, loads the shifts and refreshes the repetition toggle. Picking an interval or
 * tapping a day writes back to Schedule and revalidates the task. Both edits need a Schedule to
 * take effect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.Models.SortingGate.Wrappers;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// Repeats a task every few weeks on the chosen week days and shifts. Turning repetition on
    /// makes the schedule a Repeat one, turning it off a single one.
    /// </summary>
    [Versioning(ViewModelType.SortingTaskRepeatEveryViewModel, "1.0")]
    public class SortingTaskRepeatEveryViewModel : BaseSortingTaskRepeatViewModel<SortingTaskRepeatEveryViewModel>, ISortingTaskRepeatEveryViewModel
    {
        private ObservableCollection<SelectItemModel<RepeatsEveryOption?>> _weeksItemsSource;
        private SelectItemModel<RepeatsEveryOption?> _weekSelectedItem;
        private ObservableCollection<DayOfWeekWrapper<ITaskRepeatDaysViewModel>> _daysOfWeekList;
        private ICommand _clickOnDayOfWeekCommand;

        public SortingTaskRepeatEveryViewModel(ISortingTaskViewModel sortingTaskViewModel)
            : base(sortingTaskViewModel, ScheduleTypeModel.Repeat)
        {
        }

        public ObservableCollection<SelectItemModel<RepeatsEveryOption?>> WeeksItemsSource
        {
            get => _weeksItemsSource;
            set => SetProperty(ref _weeksItemsSource, value);
        }

        public SelectItemModel<RepeatsEveryOption?> WeekSelectedItem
        {
            get => _weekSelectedItem;
            set
            {
                SetProperty(ref _weekSelectedItem, value);
                if (Schedule != null)
                {
                    // Clearing the selection stores RepeatsEveryOption.Null in the schedule.
                    Schedule.RepeatsEvery = _weekSelectedItem?.Model ?? RepeatsEveryOption.Null;
                    SortingTaskViewModel.ValidateSave();
                }
            }
        }

        public ObservableCollection<DayOfWeekWrapper<ITaskRepeatDaysViewModel>> DaysOfWeekList
        {
            get => _daysOfWeekList;
            private set => SetProperty(ref _daysOfWeekList, value);
        }

        /// <summary>
        /// Created on first use and reused afterwards.
        /// </summary>
        public ICommand ClickOnDayOfWeekCommand => _clickOnDayOfWeekCommand ?? (_clickOnDayOfWeekCommand = new MvxCommand<DayOfWeekWrapper<ITaskRepeatDaysViewModel>>(OnClickOnDayOfWeek));

        /// <summary>
        /// Fills the week choices, the seven week days (1 to 7) and the shifts from the task.
        /// </summary>
        public void SetRepeatEveryMetaData(List<SortingShiftModel> shifts)
        {
            // RepeatsEveryOption.Null is left out, so it is never offered as a choice.
            WeeksItemsSource = new ObservableCollection<SelectItemModel<RepeatsEveryOption?>>(
                Enum.GetValues(typeof(RepeatsEveryOption))
                    .Cast<RepeatsEveryOption?>()
                    .Where(o => o != RepeatsEveryOption.Null)
                    .GetSelectItemsSource(o => TextSource[$"Enums_{nameof(RepeatsEveryOption)}_{o}"]));
            // Must follow the list's creation; SetSelectedWeek returns early while
            // WeeksItemsSource is null.
            SetSelectedWeek();

            // With no Schedule, or no stored days, all seven tiles start unselected.
            var weekDays = Schedule?.WeekDays ?? new List<int>();
            // Each tile's label key is built from its day number. Example: day 3 reads
            // "DayOfWeek_Short_Day3" and starts selected when WeekDays contains 3.
            DaysOfWeekList = new ObservableCollection<DayOfWeekWrapper<ITaskRepeatDaysViewModel>>(
                Enumerable.Range(1, 7).Select(day => new DayOfWeekWrapper<ITaskRepeatDaysViewModel>(day, TextSource[$"DayOfWeek_Short_Day{day}"], this)
                {
                    IsSelected = weekDays.Contains(day)
                }));

            SetShifts(shifts);
            RaisePropertyChanged(() => WithRepetitions);
        }

        public void SetSelectedWeek()
        {
            if (WeeksItemsSource == null || Schedule == null)
            {
                return;
            }

            // Only the field is set, so showing the stored value neither writes back nor triggers
            // validation.
            _weekSelectedItem = WeeksItemsSource.FirstOrDefault(w => w.Model == Schedule.RepeatsEvery);
            RaisePropertyChanged(() => WeekSelectedItem);
        }

        private void OnClickOnDayOfWeek(DayOfWeekWrapper<ITaskRepeatDaysViewModel> dayOfWeek)
        {
            // Without a Schedule a tap is ignored, and the tile does not toggle.
            if (dayOfWeek == null || Schedule == null)
            {
                return;
            }

            dayOfWeek.IsSelected = !dayOfWeek.IsSelected;
            // WeekDays is rebuilt from all tiles in tile order, not from the tap history. The
            // result is therefore ascending and free of duplicates. Example: tapping 5 and then 2
            // stores [2, 5].
            Schedule.WeekDays = DaysOfWeekList.Where(d => d.IsSelected).Select(d => d.Day).ToList();
            SortingTaskViewModel.ValidateSave();
        }
    }
}
