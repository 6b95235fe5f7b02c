/*
 * Tag update event with the tag number as a long and the new and old version texts. It derives
 * directly from BaseEventModel, not from the tag replacement base.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.NonLactation.Tags
{
    public class UpdateTagEventModel : BaseEventModel
    {
        #region Properties

        public long TagNumber { get; set; }

        [DispalyEvent("EventList_NewVersion", IsDefault = true)]
        public string NewVersion { get; set; }

        [DispalyEvent("EventList_OldVersion")]
        public string OldVersion { get; set; }

        #endregion
    }
}
