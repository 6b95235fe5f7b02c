/*
 * Alive is 0, so an unset Condition reads as Alive.
 */
namespace Seldetro.Core.Models.Enums
{
    public enum Condition
    {
        Alive,
        Dead,
        AliveAndSold
    }
}
