/*
 * Contract for creating an LED working list: the task model, days of week as integers, and
 * ValidateSave.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.WorkingList;

namespace Seldetro.Core.ViewModels.WorkingList.Interfaces
{
    public interface ILedWorkingListCreateViewModel
    {
        LedWorkingListModel LedTask { get; set; }

        List<int> DaysOfWeek { get; set; }

        void ValidateSave();
    }
}
