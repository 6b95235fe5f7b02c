using System.Collections.Generic;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Group;

namespace Seldetro.Core.Models.Cows
{
    /// <summary>
    /// Lookup lists sent with animal records, holding the groups and the RFID and RENREVEL tags
    /// available for selection.
    /// </summary>
    public class AnimalsMetadata
    {
        public List<LightGroupModel> GroupList;
        public List<TagModel> RfidTagList;
        public List<TagModel> RenrevelTagList;
    }
}
