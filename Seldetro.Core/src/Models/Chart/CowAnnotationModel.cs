/*
 * Builds a chart annotation for a single cow event, taking its text, formatted date and icon from
 * the event type.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Reports;
using MvvmCross;

namespace Seldetro.Core.Models.Chart
{
    public class CowAnnotationModel : AnnotationModel
    {
        public EventsName EventNameEnum { get; set; }

        public CowAnnotationModel()
        {
        }

        /// <summary>
        /// X is stored in local time, while EventDate is formatted from x as passed in. Without a
        /// tooltip, the name comes from the key EventType_ plus the enum name with every "Event"
        /// removed. If no IoC provider is available, EventDate stays null.
        /// </summary>
        public CowAnnotationModel(EventsName eventName, DateTime x, DynamicLocalizationModel tooltip)
        {
            EventNameEnum = eventName;
            X = x.ToLocalTime();
            EventName = tooltip == null
                ? TextSourceValueConverter.Instance.GetTranslation("EventType_" +
                                                                   eventName.ToString().Replace("Event", string.Empty))
                : tooltip.DisplayValue;
            var dateTimeProvider = Mvx.IoCProvider?.Resolve<IDateTimeProvider>();
            EventDate = dateTimeProvider?.GetDateTimeFormatted(x, "MMM,dd HH:mm");

            IconName = EventsHelper.GetIconName(eventName);
        }
    }
}
