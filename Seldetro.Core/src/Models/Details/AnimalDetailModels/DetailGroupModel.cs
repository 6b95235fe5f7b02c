/*
 * Detail row whose value, under JSON "value", is a group given as GroupsMetaDataModel.
 */
using Seldetro.Core.Models.Events.MetaData;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class DetailGroupModel: AnimalDetailModel
    {
        [JsonProperty(PropertyName = "value")]
        public GroupsMetaDataModel Value{ get; set; }
    }
}
