/*
 * Outcome of an update; Failed is zero, so an unset UpdateResponse reads as Failed.
 */
namespace Seldetro.Core.Models.Reports
{
    public enum UpdateResponse
    {
        Failed,

        Updated
    }
}
