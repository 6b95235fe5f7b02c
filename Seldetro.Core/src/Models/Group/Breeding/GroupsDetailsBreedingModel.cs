/*
 * Breeding group metadata holding a default health index threshold and a branch list. Each list
 * item is read through StringEnumNotExistConverter into a nullable Branch.
 */
using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Group.Breeding
{
    public class GroupsDetailsBreedingModel : BaseGroupsDetailsModel
    {
        public int HealthIndexDefaultThreshold { get; set; }

        [JsonProperty(ItemConverterType = typeof(StringEnumNotExistConverter))]
        public List<Branch?> Branches { get; set; }
    }
}
