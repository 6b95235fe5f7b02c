/*
 * Calving event metadata listing the group choices for the cow and for male and female newborns.
 * The constructor starts all three lists empty, so they are non-null until replaced.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class CalvingEventMetaDataModel : BaseMetadataModel
    {
        public CalvingEventMetaDataModel()
        {
            CowGroups = new List<GroupsMetaDataModel>();
            MaleNewbornsGroups = new List<GroupsMetaDataModel>();
            FemaleNewbornsGroups = new List<GroupsMetaDataModel>();
        }

        public List<GroupsMetaDataModel> CowGroups { get; set; }

        public List<GroupsMetaDataModel> MaleNewbornsGroups { get; set; }

        public List<GroupsMetaDataModel> FemaleNewbornsGroups { get; set; }
    }
}
