/*
 * Detail row whose JSON "value" is a nullable integer, null when absent.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class DetailInteger : AnimalDetailModel
    {
        [JsonProperty(PropertyName = "value")]
        public int? Value { get; set; }
    }
}
