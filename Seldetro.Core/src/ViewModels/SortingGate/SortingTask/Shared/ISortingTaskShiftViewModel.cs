/*
 * Shift picker for a sorting task: an observable source of shift items with a selection, set from
 * a list or built from any enumerable of shifts, and SetMinShift, which takes a nullable date.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ISortingTaskShiftViewModel
    {
        SelectItemModel<SortingShiftModel> TaskShiftSelectedItem { get; set; }

        ObservableCollection<SelectItemModel<SortingShiftModel>> TaskShiftsItemsSource { get; set; }

        void SetTaskShifts(List<SortingShiftModel> shifts);

        void SetMinShift(DateTime? selectedDate);

        void InitializeShiftsListSource(IEnumerable<SortingShiftModel> shifts);
    }
}
