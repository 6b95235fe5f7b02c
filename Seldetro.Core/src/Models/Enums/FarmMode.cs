/*
 * Five farm modes numbered 0 to 4, where Dairy is 0 and the DefaultValue.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(Dairy)]
    public enum FarmMode
    {
        Dairy,
        Beef,
        Basic,
        Enhanced,
        Premium
    }
}
