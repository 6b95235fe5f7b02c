using System;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.SortingGate;
using MvvmCross;

namespace Seldetro.Core.Helpers
{
    public static class SchedulerHelper
    {
        /// <summary>
        /// The farm server's wall-clock time: UTC moved by the account's UTC offset in minutes, as
        /// ServerLocalDateTimeConverter does; the device time when no offset is known.
        /// </summary>
        public static DateTime GetServerNowTime()
        {
            var utcOffset = Mvx.IoCProvider.Resolve<ILoginService>().LoginData?.TimeZone?.UtcOffset;
            if (!utcOffset.HasValue)
            {
                return DateTime.Now;
            }

            return DateTime.SpecifyKind(DateTime.UtcNow.AddMinutes(utcOffset.Value), DateTimeKind.Unspecified);
        }

        /// <summary>
        /// A new one-time task on the shift it is created from; its type is chosen on the new task
        /// screen.
        /// </summary>
        public static SortingTaskModel CreateNewSchedulerTask(int shiftId, DateTime shiftDate, string shiftTitle, DateTime currentDate)
        {
            return new SortingTaskModel
            {
                TaskName = shiftTitle,
                Date = shiftDate.Date < currentDate.Date ? currentDate.Date : shiftDate.Date,
                Schedule = new ScheduleModel
                {
                    Type = ScheduleTypeModel.Single,
                    ShiftId = shiftId
                }
            };
        }

        /// <summary>
        /// The first day (Sunday) of the week relativeWeek weeks from the one of now.
        /// </summary>
        public static DateTime GetWeekStart(DateTime now, int relativeWeek)
        {
            return now.Date.AddDays(-(int)now.DayOfWeek + 7 * relativeWeek);
        }

        /// <summary>
        /// A shift of a past day is past, of a later day future; today the shifts before the
        /// current one (shifts run in ShiftId order) are past, the current one current and the
        /// rest future.
        /// </summary>
        public static ShiftTimeType GetShiftTimeType(DateTime shiftDate, SortingShiftModel shift, IEnumerable<SortingShiftModel> shifts, DateTime now)
        {
            if (shiftDate.Date != now.Date)
            {
                return shiftDate.Date < now.Date ? ShiftTimeType.Past : ShiftTimeType.Future;
            }

            var currentShiftId = shifts.FirstOrDefault(s => s.IsCurrent)?.ShiftId ?? shift.ShiftId;
            if (shift.ShiftId == currentShiftId)
            {
                return ShiftTimeType.Current;
            }

            return shift.ShiftId < currentShiftId ? ShiftTimeType.Past : ShiftTimeType.Future;
        }
    }
}
