/*
 * DefaultValue names Default (4), but an unset Branch field holds 0, which is Milking.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(Default)]
    public enum Branch
    {
        Milking,
        Dry,
        Calves,
        Heifers,
        Default,
        Culled,
        SucklingCalves,
        DefaultFinishing
    }
}
