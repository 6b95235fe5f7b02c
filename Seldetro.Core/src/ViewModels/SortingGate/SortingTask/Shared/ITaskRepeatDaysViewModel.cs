/*
 * Day-of-week selection contract: a get-only command for clicking a day and a get-only list of day
 * wrappers typed by this interface.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Seldetro.Core.Models.SortingGate.Wrappers;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ITaskRepeatDaysViewModel
    {
        ICommand ClickOnDayOfWeekCommand { get; }

        ObservableCollection<DayOfWeekWrapper<ITaskRepeatDaysViewModel>> DaysOfWeekList { get; }
    }
}
