using System;
using System.Collections.Generic;
using Seldetro.Core.Enums;

namespace Seldetro.Core.Models.SortingGate.Wrappers
{
    /// <summary>
    /// One shift of one day of the scheduler's week, with the tasks that sort on it.
    /// </summary>
    public class SchedulerShiftWrapper
    {
        public SchedulerShiftWrapper(DateTime date, SortingShiftModel shift, List<SchedulerTaskModel> tasks, ShiftTimeType timeType, string title)
        {
            Date = date;
            Shift = shift;
            Tasks = tasks;
            TimeType = timeType;
            Title = title;
        }

        public DateTime Date { get; }

        public SortingShiftModel Shift { get; }

        public List<SchedulerTaskModel> Tasks { get; }

        public ShiftTimeType TimeType { get; }

        public string Title { get; }

        public int TasksCount => Tasks.Count;
    }
}
