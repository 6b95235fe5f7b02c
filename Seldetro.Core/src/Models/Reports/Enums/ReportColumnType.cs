/*
 * Report column data kinds with explicit values 0 to 15. String is zero and is named by
 * DefaultValue, so a column whose type is never set counts as String.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Reports.Enums
{
    [DefaultValue(String)]
    public enum ReportColumnType
    {
        String = 0,
        Integer = 1,
        Long = 2,
        Double = 3,
        Boolean = 4,
        DateTime = 5,
        Date = 6,
        Duration = 7,
        Time = 8,
        Localization = 9,
        HiddenRef = 10,
        BreedingWindow = 11,
        AnimalsToInspectReasons = 12,
        Action = 13,
        Hidden = 14,
        DynamicLocalization = 15
    }
}
