/*
 * Two beef operation kinds, where BeefBreeding is 0, matching its DefaultValue.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(BeefBreeding)]
    public enum BeefOperationType
    {
        BeefBreeding,
        BeefFinishing
    }
}
