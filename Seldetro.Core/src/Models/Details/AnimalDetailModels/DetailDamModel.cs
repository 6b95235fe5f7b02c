/*
 * Detail row whose value, under JSON "value", is a DamModel with id and name.
 */
using Seldetro.Core.Models.Events.MetaData;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class DetailDamModel : AnimalDetailModel
    {
        [JsonProperty(PropertyName = "value")]
        public DamModel Value { get; set; }
    }
}
