/*
 * Three severity levels numbered 0 to 2, with Normal as the zero default.
 */
namespace Seldetro.Core.Models.Chart.Enums
{
    public enum ConsistencySeverity
    {
        Normal = 0,
        Intermediate = 1,
        High = 2
    }
}
