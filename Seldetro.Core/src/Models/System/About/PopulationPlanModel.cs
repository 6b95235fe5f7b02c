using Seldetro.Core.Converters;
using Seldetro.Core.Models.System.BizModel;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.About
{
    /// <summary>
    /// The plan of each population; a missing population has no plan. YoungStock comes as text and
    /// is either "None" or a plan name.
    /// </summary>
    public class PopulationPlanModel
    {
        public string YoungStock { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ApplicationPlan? Cows { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ApplicationPlan? Heifers { get; set; }
    }
}
