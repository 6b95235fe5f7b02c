using System.Collections.Generic;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Group;

namespace Seldetro.Core.Models.WorkingList.ApiModels
{
    /// <summary>
    /// An LED task that lights the animals of a report in the given groups (all groups when none
    /// are given) on the given weekdays, 1 to 7.
    /// </summary>
    public class LedWorkingListApiByGroupsModel : LedWorkingListApiModel
    {
        public LedWorkingListApiByGroupsModel()
        {
            Type = LedTaskType.ByReport;
        }

        public int ReportId { get; set; }

        public bool QuickFilterValue { get; set; }

        public List<LightGroupModel> Groups { get; set; }

        public List<int> WeekDays { get; set; }
    }
}
