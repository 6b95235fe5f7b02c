/*
 * Base for every timeline marker, which TimelineWrapper fills: its date, day gaps from the first
 * and previous events, raw and rotated ring angles, image, passed flag, number and label.
 */
using System;

namespace Seldetro.Core.Models.Timeline.Wrappers.Events
{
    public abstract class BaseTimelineEvent
    {
        public DateTime EventDate { get; set; }
        public float DaysFromFirstEvent { get; set; }
        public float DaysFromPreviusEvent { get; set; }
        public float AbsolutePositionAngle { get; set; }
        public float ReleativePositionAngle { get; set; }
        public string ImagePath { get; set; }
        public bool Passed { get; set; }
        public int Number { get; set; }
        public TimelineLabel EventLabel { get; set; }
    }
}
