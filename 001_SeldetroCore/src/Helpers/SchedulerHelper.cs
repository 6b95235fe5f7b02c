using System;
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
    }
}
