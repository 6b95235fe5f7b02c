using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.Models.SortingGate.Wrappers;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// Repeats an animal task for a number of days on the chosen shifts. Turning repetition on
    /// makes the schedule a RepeatAnimals one, turning it off a single one.
    /// </summary>
    [Versioning(ViewModelType.SortingTaskDaysViewModel, "1.0")]
    public class SortingTaskDaysViewModel : BaseViewModel<InitParams>, ISortingTaskDaysViewModel
    {
        private readonly ISortingTaskViewModel _sortingTaskViewModel;
        private bool _disableRepetitions;
        private bool _needToRefreshShitsItems;
        private ObservableCollection<SelectItemModel<RepeatsForOption?>> _daysItemsSource;
        private ObservableCollection<ShiftWrapper<SortingTaskDaysViewModel>> _shiftsList;
        private SelectItemModel<RepeatsForOption?> _daySelectedItem;

        public SortingTaskDaysViewModel(ISortingTaskViewModel sortingTaskViewModel)
        {
            _sortingTaskViewModel = sortingTaskViewModel;
        }

        private ScheduleModel Schedule => _sortingTaskViewModel.SortingTaskModel?.Schedule;

        public bool DisableRepetitions
        {
            get => _disableRepetitions;
            set => SetProperty(ref _disableRepetitions, value);
        }

        public bool NeedToRefreshShitsItems
        {
            get => _needToRefreshShitsItems;
            set => SetProperty(ref _needToRefreshShitsItems, value);
        }

        /// <summary>
        /// Read from the task's schedule type, so it is right before any metadata is set.
        /// </summary>
        public bool WithRepetitions
        {
            get => Schedule?.Type == ScheduleTypeModel.RepeatAnimals;
            set
            {
                if (Schedule == null || WithRepetitions == value)
                {
                    return;
                }

                Schedule.Type = value ? ScheduleTypeModel.RepeatAnimals : ScheduleTypeModel.Single;
                RaisePropertyChanged(() => WithRepetitions);
                _sortingTaskViewModel.ValidateSave();
            }
        }

        public ObservableCollection<SelectItemModel<RepeatsForOption?>> DaysItemsSource
        {
            get => _daysItemsSource;
            set => SetProperty(ref _daysItemsSource, value);
        }

        public ObservableCollection<ShiftWrapper<SortingTaskDaysViewModel>> ShiftsList
        {
            get => _shiftsList;
            set => SetProperty(ref _shiftsList, value);
        }

        public SelectItemModel<RepeatsForOption?> DaySelectedItem
        {
            get => _daySelectedItem;
            set
            {
                SetProperty(ref _daySelectedItem, value);
                if (Schedule != null)
                {
                    Schedule.RepeatsFor = _daySelectedItem?.Model ?? RepeatsForOption.Null;
                    _sortingTaskViewModel.ValidateSave();
                }
            }
        }

        public void SetDays()
        {
            DaysItemsSource = new ObservableCollection<SelectItemModel<RepeatsForOption?>>(
                Enum.GetValues(typeof(RepeatsForOption))
                    .Cast<RepeatsForOption>()
                    .Where(o => o != RepeatsForOption.Null)
                    .Select((o, i) => new SelectItemModel<RepeatsForOption?>
                    {
                        Model = o,
                        Caption = TextSource[$"Enums_{nameof(RepeatsForOption)}_{o}"],
                        Index = i
                    }));
        }

        public void SetSelectedDay()
        {
            if (DaysItemsSource == null || Schedule == null)
            {
                return;
            }

            _daySelectedItem = DaysItemsSource.FirstOrDefault(d => d.Model == Schedule.RepeatsFor);
            RaisePropertyChanged(() => DaySelectedItem);
        }

        /// <summary>
        /// The task's shifts are shown selected; toggling a shift adds or removes it in the
        /// schedule's ShiftIds.
        /// </summary>
        public void SetShifts(List<SortingShiftModel> shifts)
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
                .Select(s => new ShiftWrapper<SortingTaskDaysViewModel>(s, this) { IsSelected = selectedIds.Contains(s.ShiftId) })
                .ToList();
            wrappers.ForEach(w => w.PropertyChanged += Shift_PropertyChanged);

            ShiftsList = new ObservableCollection<ShiftWrapper<SortingTaskDaysViewModel>>(wrappers);
            NeedToRefreshShitsItems = true;
        }

        public void SetRepeatForMetaData(List<SortingShiftModel> shifts)
        {
            SetDays();
            SetSelectedDay();
            SetShifts(shifts);
            RaisePropertyChanged(() => WithRepetitions);
        }

        private void Shift_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ShiftWrapper<SortingTaskDaysViewModel>.IsSelected) || Schedule == null)
            {
                return;
            }

            Schedule.ShiftIds = ShiftsList.Where(w => w.IsSelected).Select(w => w.Shift.ShiftId).ToList();
            _sortingTaskViewModel.ValidateSave();
        }
    }
}
