namespace Seldetro.Core.Models.Timeline
{
    /// <summary>
    /// An animal's timeline data: breeding or finishing.
    /// </summary>
    public interface ITimelineResult
    {
    }
}
