/*
 * Tag replacement metadata: the animal's current Renrevel and RFID tags plus the unassigned tags
 * of each kind.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class ReplaceTagEventMetadataModel : BaseMetadataModel
    {
        public TagModel AnimalRenrevelTag { get; set; }

        public TagModel AnimalRfidTag { get; set; }

        public List<TagModel> UnassignedRenrevelTags { get; set; }

        public List<TagModel> UnassignedRfidTags { get; set; }
    }
}
