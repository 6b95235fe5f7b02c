/*
 * Premium trial states numbered implicitly from zero; None comes first and so is the default.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.System.BizModel
{
   [DefaultValue(None)]
   public enum PremiumTrialStatus
   {
      None, AwaitingApproval, Active
   }
}
