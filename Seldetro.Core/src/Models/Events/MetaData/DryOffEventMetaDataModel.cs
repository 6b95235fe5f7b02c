/*
 * Dry-off event metadata holding the list of groups to choose from.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class DryOffEventMetaDataModel : BaseMetadataModel
    {
        public List<GroupsMetaDataModel> Groups { get; set; }
    }
}
