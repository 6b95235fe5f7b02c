using System.Linq;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.SortingGate;
using Newtonsoft.Json;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Validators
{
    /// <summary>
    /// An animal task can be saved when it names at least one animal or group (a report task: a
    /// report), its schedule is
    /// complete (a date and a shift once; a start date, a number of days and shifts when repeated
    /// for some days; week days, a week interval and shifts when repeated every few weeks), and it differs
    /// from the original.
    /// </summary>
    public class SortingTaskAnimalsValidator : ISortingTaskValidator
    {
        public bool IsValidate(SortingTaskModel currentSortingTaskModel, SortingTaskModel originalSortingTaskModel)
        {
            if (currentSortingTaskModel?.Schedule == null)
            {
                return false;
            }

            var hasAnimals = (currentSortingTaskModel.Animals?.Any() ?? false) || (currentSortingTaskModel.Groups?.Any() ?? false)
                             || (currentSortingTaskModel.Type == SchedulerTaskType.Report && currentSortingTaskModel.ReportId.HasValue);

            return hasAnimals
                   && IsScheduleValid(currentSortingTaskModel)
                   && DidDataChanged(currentSortingTaskModel, originalSortingTaskModel);
        }

        public bool DidDataChanged(SortingTaskModel currentSortingTaskModel, SortingTaskModel originalSortingTaskModel)
        {
            return JsonConvert.SerializeObject(currentSortingTaskModel) != JsonConvert.SerializeObject(originalSortingTaskModel);
        }

        private bool IsScheduleValid(SortingTaskModel sortingTaskModel)
        {
            var schedule = sortingTaskModel.Schedule;
            switch (schedule.Type)
            {
                case ScheduleTypeModel.Single:
                    return sortingTaskModel.Date.HasValue && schedule.ShiftId > 0;
                case ScheduleTypeModel.RepeatAnimals:
                    return sortingTaskModel.Date.HasValue
                           && schedule.RepeatsFor != RepeatsForOption.Null
                           && (schedule.ShiftIds?.Any(id => id > 0) ?? false);
                case ScheduleTypeModel.Repeat:
                    return schedule.RepeatsEvery != RepeatsEveryOption.Null
                           && (schedule.WeekDays?.Any() ?? false)
                           && (schedule.ShiftIds?.Any(id => id > 0) ?? false);
                default:
                    return false;
            }
        }
    }
}
