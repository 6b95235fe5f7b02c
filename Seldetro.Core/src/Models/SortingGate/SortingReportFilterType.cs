/*
 * Sorting report filters with explicit values; Null at zero is both the default and the
 * DefaultValue.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.SortingGate
{
    [DefaultValue(Null)]
    public enum SortingReportFilterType
    {
        Null = 0,

        CowsForAI = 1,

        MarkedHealthIssue = 2,

        UnassignedTags = 3,

        ActiveDistress = 4
    }
}
