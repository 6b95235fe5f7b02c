/*
 * Detail row whose value, under JSON "value", is a SireModel describing a sire.
 */
using Seldetro.Core.Models.Events.MetaData;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class DetailSireModel : AnimalDetailModel
    {
        [JsonProperty(PropertyName = "value")]
        public SireModel Value { get; set; }
    }
}
