/*
 * Application plans with explicit values 0 to 6; None at zero is the DefaultValue and the value of
 * an unset plan.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.System.BizModel
{
    [DefaultValue(None)]
    public enum ApplicationPlan
    {
        None = 0,

        Starter = 1,

        Advanced = 2,

        Premium = 3,

        YoungStock = 4,

        Finishing = 5,

        FinishingNone = 6
    }
}
