using System;
using Seldetro.Core.Models.Timeline;
using Seldetro.Core.Models.Timeline.Wrappers;

namespace Seldetro.Core.Helpers
{
    /// <summary>
    /// Builds the drawable timeline of an animal from the server's timeline result.
    /// </summary>
    public class TimelineHelper
    {
        private static readonly Lazy<TimelineHelper> Lazy = new Lazy<TimelineHelper>(() => new TimelineHelper());

        public static TimelineHelper Instance => Lazy.Value;

        private TimelineHelper()
        {
        }

        public TimelineWrapper GetTimelineWrapper(ITimelineResult timelineResult)
        {
            return new TimelineWrapper(timelineResult);
        }
    }
}
