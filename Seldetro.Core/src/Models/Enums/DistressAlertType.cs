/*
 * None is 0 and the default, and the other four kinds follow it.
 */
namespace Seldetro.Core.Models.Enums
{
    public enum DistressAlertType
    {
        None,
        ModeratePreCalving,
        PreCalving,
        Distress,
        PostCalving
    }
}
