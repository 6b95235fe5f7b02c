/*
 * Edits the days-based repetition of an animal task, stored on the shared Schedule. The
 * constructor hands the base the RepeatAnimals schedule type. SetRepeatForMetaData fills the day
 * choices, reselects the schedule's current RepeatsFor value, loads the shifts and refreshes the
 * repetition toggle, in that order. A user's pick writes RepeatsFor back and revalidates the task.
 * With no Schedule, picks are kept only on this view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// Repeats an animal task for a number of days on the chosen shifts. Turning repetition on
    /// makes the schedule a RepeatAnimals one, turning it off a single one.
    /// </summary>
    [Versioning(ViewModelType.SortingTaskDaysViewModel, "1.0")]
    public class SortingTaskDaysViewModel : BaseSortingTaskRepeatViewModel<SortingTaskDaysViewModel>, ISortingTaskDaysViewModel
    {
        private ObservableCollection<SelectItemModel<RepeatsForOption?>> _daysItemsSource;
        private SelectItemModel<RepeatsForOption?> _daySelectedItem;

        public SortingTaskDaysViewModel(ISortingTaskViewModel sortingTaskViewModel)
            : base(sortingTaskViewModel, ScheduleTypeModel.RepeatAnimals)
        {
        }

        public ObservableCollection<SelectItemModel<RepeatsForOption?>> DaysItemsSource
        {
            get => _daysItemsSource;
            set => SetProperty(ref _daysItemsSource, value);
        }

        public SelectItemModel<RepeatsForOption?> DaySelectedItem
        {
            get => _daySelectedItem;
            set
            {
                SetProperty(ref _daySelectedItem, value);
                if (Schedule != null)
                {
                    // Clearing the selection stores RepeatsForOption.Null rather than leaving the
                    // old value in place.
                    Schedule.RepeatsFor = _daySelectedItem?.Model ?? RepeatsForOption.Null;
                    SortingTaskViewModel.ValidateSave();
                }
            }
        }

        public void SetDays()
        {
            // RepeatsForOption.Null is left out, so it is never offered as a choice. Each label
            // comes from the text key "Enums_RepeatsForOption_" followed by the option name.
            DaysItemsSource = new ObservableCollection<SelectItemModel<RepeatsForOption?>>(
                Enum.GetValues(typeof(RepeatsForOption))
                    .Cast<RepeatsForOption?>()
                    .Where(o => o != RepeatsForOption.Null)
                    .GetSelectItemsSource(o => TextSource[$"Enums_{nameof(RepeatsForOption)}_{o}"]));
        }

        public void SetSelectedDay()
        {
            if (DaysItemsSource == null || Schedule == null)
            {
                return;
            }

            // Only the field is set, so showing the stored value does not write back to Schedule
            // or trigger validation. A value with no matching entry leaves nothing selected.
            _daySelectedItem = DaysItemsSource.FirstOrDefault(d => d.Model == Schedule.RepeatsFor);
            RaisePropertyChanged(() => DaySelectedItem);
        }

        public void SetRepeatForMetaData(List<SortingShiftModel> shifts)
        {
            // SetDays must come before SetSelectedDay, which returns early while there are no
            // choices to match against.
            SetDays();
            SetSelectedDay();
            SetShifts(shifts);
            RaisePropertyChanged(() => WithRepetitions);
        }
    }
}
