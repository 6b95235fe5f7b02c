/*
 * Report filter kinds with explicit values; the DefaultValue attribute names None, which is also
 * zero and so the enum's default.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Reports.Enums
{
    [DefaultValue(None)]
    public enum FilterType
    {
        None = 0,
        CheckList = 1,
        Search = 2,
        Numeric = 3,
        DateTime = 4,
        Date = 5,
        Boolean = 6,
        EntitiesBased = 7
    }
}
