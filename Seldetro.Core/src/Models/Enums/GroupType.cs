/*
 * Three group kinds, where Default is 0, matching its DefaultValue.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(Default)]
    public enum GroupType
    {
        Default,
        Culled,
        User
    }
}
