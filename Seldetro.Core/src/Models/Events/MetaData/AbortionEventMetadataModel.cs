/*
 * Metadata for abortion events: a list of group entries on top of the inherited event type.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Reports;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class AbortionEventMetadataModel : BaseMetadataModel
    {
        public List<GroupsMetaDataModel> Groups { get; set; }
    }
}
