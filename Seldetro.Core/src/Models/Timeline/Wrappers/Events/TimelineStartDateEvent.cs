/*
 * Marks the lactation start for non-heifers, numbered with the lactation number.
 */
namespace Seldetro.Core.Models.Timeline.Wrappers.Events
{
    public class TimelineStartDateEvent : BaseTimelineEvent
    {
    }
}
