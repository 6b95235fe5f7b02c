using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.Models.SortingGate.Wrappers;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// What the repetition parts of a sorting task share: turning repetition on gives the
    /// schedule this part's repeating type, turning it off a single one, and the shifts are check
    /// boxes kept in the schedule's ShiftIds.
    /// </summary>
    /// <typeparam name="TSelf">The derived view model, the owner its shift wrappers carry.</typeparam>
    public abstract class BaseSortingTaskRepeatViewModel<TSelf> : BaseViewModel<InitParams>
        where TSelf : BaseSortingTaskRepeatViewModel<TSelf>
    {
        private readonly ScheduleTypeModel _repeatType;
        private bool _disableRepetitions;
        private bool _needToRefreshShitsItems;
        private ObservableCollection<ShiftWrapper<TSelf>> _shiftsList;

        protected BaseSortingTaskRepeatViewModel(ISortingTaskViewModel sortingTaskViewModel, ScheduleTypeModel repeatType)
        {
            SortingTaskViewModel = sortingTaskViewModel;
            _repeatType = repeatType;
        }

        protected ISortingTaskViewModel SortingTaskViewModel { get; }

        protected ScheduleModel Schedule => SortingTaskViewModel.SortingTaskModel?.Schedule;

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
            get => Schedule?.Type == _repeatType;
            set
            {
                if (Schedule == null || WithRepetitions == value)
                {
                    return;
                }

                Schedule.Type = value ? _repeatType : ScheduleTypeModel.Single;
                RaisePropertyChanged(() => WithRepetitions);
                SortingTaskViewModel.ValidateSave();
            }
        }

        public ObservableCollection<ShiftWrapper<TSelf>> ShiftsList
        {
            get => _shiftsList;
            set => SetProperty(ref _shiftsList, value);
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
                .Select(s => new ShiftWrapper<TSelf>(s, (TSelf)this) { IsSelected = selectedIds.Contains(s.ShiftId) })
                .ToList();
            wrappers.ForEach(w => w.PropertyChanged += Shift_PropertyChanged);

            ShiftsList = new ObservableCollection<ShiftWrapper<TSelf>>(wrappers);
            NeedToRefreshShitsItems = true;
        }

        private void Shift_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ShiftWrapper<TSelf>.IsSelected) || Schedule == null)
            {
                return;
            }

            Schedule.ShiftIds = ShiftsList.Where(w => w.IsSelected).Select(w => w.Shift.ShiftId).ToList();
            SortingTaskViewModel.ValidateSave();
        }
    }
}
