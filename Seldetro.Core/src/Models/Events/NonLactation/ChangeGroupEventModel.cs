/*
 * Group change event holding the group name to show, the new group id as an int and the old group
 * id as a string.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class ChangeGroupEventModel : NonLactationEventModel
    {
        #region Properties

        [DispalyEvent("EventList_GroupName", IsDefault = true)]
        public string GroupName { get; set; }

        public int NewGroupId { get; set; }

        public string OldGroupId { get; set; }


        #endregion
    }
}
