/*
 * Text and rotated ring angle of a day-count label between two events.
 */
namespace Seldetro.Core.Models.Timeline.Wrappers.Events
{
    public class TimelineLabel
    {
        public string Text { get; set; }
        public float Position { get; set; }
    }
}
