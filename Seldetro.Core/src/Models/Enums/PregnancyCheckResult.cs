/*
 * Positive is 0, so an unset result reads as Positive.
 */
namespace Seldetro.Core.Models.Enums
{
    public enum PregnancyCheckResult
    {
        Positive,
        Negative,
        Uncertain
    }
}
