/*
 * Report key kinds with explicit values; Null at zero is both the DefaultValue and the enum
 * default.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Reports.Enums
{
    [DefaultValue(Null)]
    public enum ReportKeyType
    {
        Null = 0,

        Tag = 1,

        Group = 2,

        Cow = 3,

        Milk = 4,

        Sorting = 5,

        Herd = 6,

        Parlor = 7,

        Male = 8
    }
}
