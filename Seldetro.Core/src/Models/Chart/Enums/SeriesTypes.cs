/*
 * Six chart series kinds with explicit values 0 to 5, Line being the default.
 */
namespace Seldetro.Core.Models.Chart.Enums
{
    public enum SeriesTypes
    {
        Line = 0,
        Area = 1,
        Bar = 2,
        Events = 3,
        Fake = 4,
        GroupedStackedBar = 5
    }
}
