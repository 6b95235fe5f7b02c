/*
 * Comparison kinds for filters, numbered from None (0), with Between as 5 and NotBetween as 6.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(None)]
    public enum FilterCondition
    {
        None,
        Equal,
        NotEqual,
        GreaterThan,
        LessThan,
        Between,
        NotBetween
    }
}
