/*
 * Outcome of an event action; Successful is zero, so an unset result reads as Successful.
 */
namespace Seldetro.Core.ViewModels.EventActions
{
    public enum ActionResult
    {
        Successful,
        Failed,
        Cancelled
    }
}
