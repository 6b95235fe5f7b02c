/*
 * Carries three ApplicationPlan values, one each for young stock, heifers and cows, each read from
 * JSON through StringEnumNotExistConverter; PremiumTrialInfoModel holds it as ActualPlan.
 */
using Newtonsoft.Json;
using MvvmCross;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Converters;

namespace Seldetro.Core.Models.System.Login
{
    public class ActualPlanModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ApplicationPlan Youngstock { get; set; }
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ApplicationPlan Heifers { get; set; }
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ApplicationPlan Cows { get; set; }
    }
}
