/*
 * Wrapper whose GroupMetadata property holds the breeding group details.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Group.Breeding
{
    public class GroupsBreedingMetaDataModel
    {
        public GroupsDetailsBreedingModel GroupMetadata { get; set; }
    }
}
