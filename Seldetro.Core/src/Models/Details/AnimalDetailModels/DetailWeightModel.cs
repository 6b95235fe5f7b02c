/*
 * Detail row whose JSON "value" holds weights in kilograms and pounds.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class DetailWeightModel : AnimalDetailModel
    {
        [JsonProperty(PropertyName = "value")]
        public AnimalDetailsWeightModel Value { get; set; }
    }
}
