/*
 * Offers the shifts a sorting task can be assigned to and writes the chosen shift id into the
 * parent task's schedule. SetTaskShifts must be called before SetMinShift, which does nothing
 * until a list is stored. SetMinShift narrows the list to the current and later shifts when the
 * chosen date is today on the server clock. InitializeShiftsListSource rebuilds the items with a
 * hint entry first and restores the earlier selection when possible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using System.Collections.ObjectModel;
using Seldetro.Core.Models;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    [Versioning(ViewModelType.SortingTaskShiftViewModel, "1.0")]
    public class SortingTaskShiftViewModel : BaseViewModel<InitParams>, ISortingTaskShiftViewModel
    {
        private readonly ISortingTaskViewModel _sortingTaskViewModel;
        private List<SortingShiftModel> _originalShifts;

        /// <summary>
        /// Starts true, so the first call with a date other than today rebuilds the full list;
        /// later non-today calls skip the rebuild.
        /// </summary>
        private bool _isCurrendDayShift = true;

        private ObservableCollection<SelectItemModel<SortingShiftModel>> _taskShiftsItemsSource;
        public ObservableCollection<SelectItemModel<SortingShiftModel>> TaskShiftsItemsSource
        {
            get => _taskShiftsItemsSource;
            set => SetProperty(ref _taskShiftsItemsSource, value);
        }

        private SelectItemModel<SortingShiftModel> _taskShiftSelectedItem;
        public SelectItemModel<SortingShiftModel> TaskShiftSelectedItem
        {
            get => _taskShiftSelectedItem;
            set
            {
                SetProperty(ref _taskShiftSelectedItem, value);
                // Any selection with a model, including the hint entry with ShiftId -1, is written
                // to the schedule and triggers revalidation.
                if (_taskShiftSelectedItem?.Model != null)
                {
                    _sortingTaskViewModel.SortingTaskModel.Schedule.ShiftId = _taskShiftSelectedItem.Model.ShiftId;
                    _sortingTaskViewModel.ValidateSave();
                }
            }
        }

        public SortingTaskShiftViewModel(ISortingTaskViewModel sortingTaskViewModel)
        {
            _sortingTaskViewModel = sortingTaskViewModel;
        }

        public void SetTaskShifts(List<SortingShiftModel> shifts)
        {
            _originalShifts = shifts ?? new List<SortingShiftModel>();
        }

        public void SetMinShift(DateTime? selectedDate)
        {
            if (!selectedDate.HasValue || _originalShifts == null)
            {
                return;
            }

            if (SchedulerHelper.GetServerNowTime().Date == selectedDate.Value.Date)
            {
                _isCurrendDayShift = true;
                // Falls back to the full list when no shift is flagged IsCurrent.
                var currentShift = _originalShifts.FirstOrDefault(s => s.IsCurrent);
                // With shifts 1, 2, 3 and shift 2 flagged current, only 2 and 3 are offered.
                InitializeShiftsListSource(currentShift == null ? _originalShifts : _originalShifts.Where(s => s.ShiftId >= currentShift.ShiftId).ToList());
            }
            else if(_isCurrendDayShift)
            {
                _isCurrendDayShift = false;
                InitializeShiftsListSource(_originalShifts);
            }
        }
        
        public void InitializeShiftsListSource(IEnumerable<SortingShiftModel> shifts)
        {
            if (shifts == null)
            {
                return;
            }

            TaskShiftsItemsSource = new ObservableCollection<SelectItemModel<SortingShiftModel>>(SearchHelper.GetSelectItemsSource(shifts, s => s.Name.ToString()));

            // The hint entry carries ShiftId -1 so it can stand for "no shift chosen" in the
            // schedule.
            TaskShiftsItemsSource.Insert(0, new SelectItemModel<SortingShiftModel>()
            {
                Model = new SortingShiftModel {ShiftId = -1},
                Caption = TextSource["SortingShiftHint"]
            });

            // The match is looked up before the next line runs, because selecting the hint entry
            // overwrites the schedule's ShiftId with -1. If the old shift was filtered out, for
            // example shift 1 when today starts at 2, the schedule keeps -1.
            var itemToSet = TaskShiftsItemsSource.FirstOrDefault(p => p.Model != null && p.Model.ShiftId == _sortingTaskViewModel.SortingTaskModel.Schedule.ShiftId);
            TaskShiftSelectedItem = TaskShiftsItemsSource.FirstOrDefault();
            if (itemToSet != null)
            {
                TaskShiftSelectedItem = itemToSet;
            }
            // Raised again after the hint entry is inserted, so bindings re-read the finished
            // collection.
            RaisePropertyChanged(() => TaskShiftsItemsSource);
        }
    }
}
