/*
 * Kinds of push notification alerts with explicit numeric values; Unknown is zero, so it is the
 * enum's default.
 */
namespace Seldetro.Core.Models.Infra
{
    public enum PushNotificationAlertType
    {
        Unknown = 0,

        PreCalving = 1,

        PostCalving = 2,

        Distress = 3,

        NewCowInHeat = 4,

        NewCowInHealth = 5,

        GroupRoutine = 6,

        FinishingHealthReport = 7
    }
}
