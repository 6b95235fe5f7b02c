/*
 * Holds an animal's weight in kilograms and pounds, each nullable and bound to its own JSON
 * property.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class AnimalDetailsWeightModel
    {
        [JsonProperty(PropertyName = "weightValueKG")]
        public double? WeightValueKG { get; set; }

        [JsonProperty(PropertyName = "weightValueLBS")]
        public double? WeightValueLBS { get; set; }
    }
}
