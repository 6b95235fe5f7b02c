using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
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
    public class SortingTaskRepeatEveryViewModel : BaseViewModel<InitParams>, ISortingTaskRepeatEveryViewModel
    {
        private readonly ISortingTaskViewModel _sortingTaskViewModel;
        private bool _disableRepetitions;
        private bool _needToRefreshShitsItems;
        private ObservableCollection<SelectItemModel<RepeatsEveryOption?>> _weeksItemsSource;
        private SelectItemModel<RepeatsEveryOption?> _weekSelectedItem;
        private ObservableCollection<ShiftWrapper<SortingTaskRepeatEveryViewModel>> _shiftsList;
        private ObservableCollection<DayOfWeekWrapper<ITaskRepeatDaysViewModel>> _daysOfWeekList;
        private ICommand _clickOnDayOfWeekCommand;

        public SortingTaskRepeatEveryViewModel(ISortingTaskViewModel sortingTaskViewModel)
        {
            _sortingTaskViewModel = sortingTaskViewModel;
        }

        private ScheduleModel Schedule => _sortingTaskViewModel.SortingTaskModel?.Schedule;

        public bool DisableRepetitions
        {
            get => _disableRepetitions;
            set => SetProperty(ref _disableRepetitions, value);
        }

        /// <summary>
        /// Read from the task's schedule type, so it is right before any metadata is set.
        /// </summary>
        public bool WithRepetitions
        {
            get => Schedule?.Type == ScheduleTypeModel.Repeat;
            set
            {
                if (Schedule == null || WithRepetitions == value)
                {
                    return;
                }

                Schedule.Type = value ? ScheduleTypeModel.Repeat : ScheduleTypeModel.Single;
                RaisePropertyChanged(() => WithRepetitions);
                _sortingTaskViewModel.ValidateSave();
            }
        }

        public bool NeedToRefreshShitsItems
        {
            get => _needToRefreshShitsItems;
            set => SetProperty(ref _needToRefreshShitsItems, value);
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
                    Schedule.RepeatsEvery = _weekSelectedItem?.Model ?? RepeatsEveryOption.Null;
                    _sortingTaskViewModel.ValidateSave();
                }
            }
        }

        public ObservableCollection<ShiftWrapper<SortingTaskRepeatEveryViewModel>> ShiftsList
        {
            get => _shiftsList;
            set => SetProperty(ref _shiftsList, value);
        }

        public ObservableCollection<DayOfWeekWrapper<ITaskRepeatDaysViewModel>> DaysOfWeekList
        {
            get => _daysOfWeekList;
            private set => SetProperty(ref _daysOfWeekList, value);
        }

        public ICommand ClickOnDayOfWeekCommand => _clickOnDayOfWeekCommand ?? (_clickOnDayOfWeekCommand = new MvxCommand<DayOfWeekWrapper<ITaskRepeatDaysViewModel>>(OnClickOnDayOfWeek));

        /// <summary>
        /// Fills the week choices, the seven week days (1 to 7) and the shifts from the task.
        /// </summary>
        public void SetRepeatEveryMetaData(List<SortingShiftModel> shifts)
        {
            WeeksItemsSource = new ObservableCollection<SelectItemModel<RepeatsEveryOption?>>(
                Enum.GetValues(typeof(RepeatsEveryOption))
                    .Cast<RepeatsEveryOption>()
                    .Where(o => o != RepeatsEveryOption.Null)
                    .Select((o, i) => new SelectItemModel<RepeatsEveryOption?>
                    {
                        Model = o,
                        Caption = TextSource[$"Enums_{nameof(RepeatsEveryOption)}_{o}"],
                        Index = i
                    }));
            SetSelectedWeek();

            var weekDays = Schedule?.WeekDays ?? new List<int>();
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

            _weekSelectedItem = WeeksItemsSource.FirstOrDefault(w => w.Model == Schedule.RepeatsEvery);
            RaisePropertyChanged(() => WeekSelectedItem);
        }

        private void SetShifts(List<SortingShiftModel> shifts)
        {
            if (ShiftsList != null)
            {
                foreach (var wrapper in ShiftsList)
                {
                    wrapper.PropertyChanged -= Shift_PropertyChanged;
                }
            }

            var selectedIds = Schedule?.ShiftIds ?? new List<int>();
            var wrappers = (shifts ?? new List<SortingShiftModel>())
                .Select(s => new ShiftWrapper<SortingTaskRepeatEveryViewModel>(s, this) { IsSelected = selectedIds.Contains(s.ShiftId) })
                .ToList();
            wrappers.ForEach(w => w.PropertyChanged += Shift_PropertyChanged);

            ShiftsList = new ObservableCollection<ShiftWrapper<SortingTaskRepeatEveryViewModel>>(wrappers);
            NeedToRefreshShitsItems = true;
        }

        private void Shift_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ShiftWrapper<SortingTaskRepeatEveryViewModel>.IsSelected) || Schedule == null)
            {
                return;
            }

            Schedule.ShiftIds = ShiftsList.Where(w => w.IsSelected).Select(w => w.Shift.ShiftId).ToList();
            _sortingTaskViewModel.ValidateSave();
        }

        private void OnClickOnDayOfWeek(DayOfWeekWrapper<ITaskRepeatDaysViewModel> dayOfWeek)
        {
            if (dayOfWeek == null || Schedule == null)
            {
                return;
            }

            dayOfWeek.IsSelected = !dayOfWeek.IsSelected;
            Schedule.WeekDays = DaysOfWeekList.Where(d => d.IsSelected).Select(d => d.Day).ToList();
            _sortingTaskViewModel.ValidateSave();
        }
    }
}
