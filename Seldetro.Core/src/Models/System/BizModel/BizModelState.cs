/*
 * States with explicit values 0 to 3; Undefined at zero is both the enum default and the
 * DefaultValue.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.System.BizModel
{
    [DefaultValue(BizModelState.Undefined)]
    public enum BizModelState
    {
        Undefined = 0,
        Legacy = 1,
        Go = 2,
        Up = 3
    }
}
