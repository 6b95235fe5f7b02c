/*
 * Marks expected calving; its label spans the events on both sides of it.
 */
namespace Seldetro.Core.Models.Timeline.Wrappers.Events
{
    public class TimelineExpectedCalvingEvent : BaseTimelineEvent
    {
        public int LactationNumber { get; set; }
    }
}
