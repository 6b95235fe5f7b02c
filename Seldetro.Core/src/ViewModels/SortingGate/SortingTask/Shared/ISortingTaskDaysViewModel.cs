/*
 * Contract for a sorting task's repeat-for settings: repetition flags, a nullable RepeatsForOption
 * picker with its item source and selection, and a list of shift wrappers. SetShifts and
 * SetRepeatForMetaData take a list of sorting shift models, while SetDays and SetSelectedDay take
 * no arguments.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.Models.SortingGate.Wrappers;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ISortingTaskDaysViewModel
    {
        bool DisableRepetitions { get; set; }

        bool NeedToRefreshShitsItems { get; set; }

        bool WithRepetitions { get; set; }

        ObservableCollection<SelectItemModel<RepeatsForOption?>> DaysItemsSource { get; set; }

        ObservableCollection<ShiftWrapper<SortingTaskDaysViewModel>> ShiftsList { get; set; }

        SelectItemModel<RepeatsForOption?> DaySelectedItem { get; set; }

        void SetDays();

        void SetSelectedDay();

        void SetShifts(List<SortingShiftModel> shifts);

        void SetRepeatForMetaData(List<SortingShiftModel> shifts);
    }
}
