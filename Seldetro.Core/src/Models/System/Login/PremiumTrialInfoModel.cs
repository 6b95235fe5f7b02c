/*
 * Holds a trial link, nullable remaining days, and the per-group ActualPlanModel; LoginModel
 * carries it as PremiumTrialInfo.
 */
using Seldetro.Core.Converters;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.Login
{
    public class PremiumTrialInfoModel
    {
        public string Link { get; set; }
        public int? RemainingDays { get; set; }
        public ActualPlanModel ActualPlan { get; set; }
    }
}
