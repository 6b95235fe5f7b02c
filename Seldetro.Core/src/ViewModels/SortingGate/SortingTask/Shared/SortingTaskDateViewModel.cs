/*
 * Links the task's date picker to the task model and the shift section. Each assignment to
 * TaskDate stores the date in SortingTaskModel.Date, lets the shift section limit its shifts by
 * it, and then rechecks whether the task can be saved. MinDate is only held here for binding.
 */
using System;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// The task's date; a chosen date also limits the shifts the shift section offers.
    /// </summary>
    [Versioning(ViewModelType.SortingTaskDateViewModel, "1.0")]
    public class SortingTaskDateViewModel : BaseViewModel<InitParams>, ISortingTaskDateViewModel
    {
        private readonly ISortingTaskViewModel _sortingTaskViewModel;
        private readonly ISortingTaskShiftViewModel _sortingTaskShiftViewModel;
        private DateTime? _minDate;
        private DateTime? _taskDate;

        public SortingTaskDateViewModel(ISortingTaskViewModel sortingTaskViewModel, ISortingTaskShiftViewModel sortingTaskShiftViewModel)
        {
            _sortingTaskViewModel = sortingTaskViewModel;
            _sortingTaskShiftViewModel = sortingTaskShiftViewModel;
        }

        public DateTime? MinDate
        {
            get => _minDate;
            set => SetProperty(ref _minDate, value);
        }

        public DateTime? TaskDate
        {
            get => _taskDate;
            set
            {
                SetProperty(ref _taskDate, value);
                // A cleared (null) date clears the model's date as well.
                _sortingTaskViewModel.SortingTaskModel.Date = value;
                // The shift section is optional; when it is null, only the model and validation
                // are updated.
                _sortingTaskShiftViewModel?.SetMinShift(value);
                // Validation runs last so it sees both the new date and the shift section's
                // update.
                _sortingTaskViewModel.ValidateSave();
            }
        }
    }
}
