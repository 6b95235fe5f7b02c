/*
 * Change group event metadata holding the list of selectable groups.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class ChangeGroupEventMetadataModel: BaseMetadataModel
    {
        public List<GroupsMetaDataModel> Groups { get; set; }
    }
}
