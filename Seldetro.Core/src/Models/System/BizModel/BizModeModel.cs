using Seldetro.Core.Converters;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.BizModel
{
    /// <summary>
    /// The plans the farm has bought, per operation: dairy, finishing and young stock.
    /// </summary>
    public class BizModeModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ApplicationPlan ApplicationBundle { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ApplicationPlan FinishingApplicationBundle { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ApplicationPlan YoungStockApplicationBundle { get; set; }
    }
}
