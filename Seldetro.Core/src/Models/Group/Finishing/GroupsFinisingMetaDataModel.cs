/*
 * Wrapper whose GroupMetadata property holds the finishing group details.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Group.Finishing
{
    public class GroupsFinisingMetaDataModel
    {
        public GroupsDetailsFinishingModel GroupMetadata { get; set; }
    }
}
