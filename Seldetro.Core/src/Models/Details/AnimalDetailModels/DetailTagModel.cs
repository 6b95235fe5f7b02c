/*
 * Detail row whose value, under JSON "value", is a TagModel with type and number.
 */
using Seldetro.Core.Models.Events.MetaData;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class DetailTagModel : AnimalDetailModel
	{
        [JsonProperty(PropertyName = "value")]
        public TagModel Value { get; set; }
    }
}
