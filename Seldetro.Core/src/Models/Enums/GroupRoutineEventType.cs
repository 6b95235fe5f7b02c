/*
 * Routine event kinds numbered implicitly from None (0) to Note (11), with None as the zero
 * default.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(None)]
    public enum GroupRoutineEventType
    {
        None,
        Milking,
        HeadLocking,
        Cooling,
        FreshFeedDeliver,
        OutToPasture,
        BackFromPasture,
        PushupFeed,
        LockUpTime,
        FeedPushUp,
        DeliverFreshFood,
        Note
    }
}
