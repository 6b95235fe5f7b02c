/*
 * Weaning event metadata holding the list of groups to choose from.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class WeaningEventMetadataModel:BaseMetadataModel
    {
        public List<GroupsMetaDataModel> Groups { get; set; }
    }
}
