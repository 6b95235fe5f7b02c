/*
 * Populations with explicit values 0 to 4; None at zero is both the enum default and the
 * DefaultValue.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.System.BizModel
{
    [DefaultValue(None)]
    public enum Population
    {
        None = 0,

        YoungStock = 1,

        Cows = 2,

        Heifers = 3,

        Finishing = 4
    }
}
