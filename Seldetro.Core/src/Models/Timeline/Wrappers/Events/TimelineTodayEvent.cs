/*
 * Marks the current moment; TimelineWrapper inserts it among the date-sorted events.
 */
namespace Seldetro.Core.Models.Timeline.Wrappers.Events
{
    public class TimelineTodayEvent : BaseTimelineEvent
    {
    }
}
