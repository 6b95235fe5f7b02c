using Seldetro.Core.Converters;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.BizModel
{
    /// <summary>
    /// The premium trial's state; setting Status to Active and sending it back starts the trial.
    /// </summary>
    public class PremiumTrialStatusModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public PremiumTrialStatus Status { get; set; }
    }
}
