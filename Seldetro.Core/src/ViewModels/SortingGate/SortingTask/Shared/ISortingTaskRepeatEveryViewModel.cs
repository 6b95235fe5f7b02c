/*
 * Repeat-every settings of a sorting task; by extending the day-of-week contract, implementers
 * also expose a day click command and a day list. It adds repetition flags, a nullable
 * RepeatsEveryOption week picker, shift wrappers, and methods that take shift models or set the
 * selected week.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate.Wrappers;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ISortingTaskRepeatEveryViewModel : ITaskRepeatDaysViewModel
    {
        bool DisableRepetitions { get; set; }

        bool WithRepetitions { get; set; }

        bool NeedToRefreshShitsItems { get; set; }

        ObservableCollection<SelectItemModel<RepeatsEveryOption?>> WeeksItemsSource { get; set; }

        SelectItemModel<RepeatsEveryOption?> WeekSelectedItem { get; set; }

        ObservableCollection<ShiftWrapper<SortingTaskRepeatEveryViewModel>> ShiftsList { get; set; }

        void SetRepeatEveryMetaData(List<SortingShiftModel> shifts);

        void SetSelectedWeek();
    }
}
