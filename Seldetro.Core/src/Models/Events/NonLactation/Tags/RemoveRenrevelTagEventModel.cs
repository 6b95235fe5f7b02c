using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Events.MetaData;

namespace Seldetro.Core.Models.Events.NonLactation.Tags
{
    /// <summary>
    /// A removed RENREVEL tag. It shows the previous tag number, or null when PreviousTag is null.
    /// </summary>
    public class RemoveRenrevelTagEventModel : TagReplacementEventModel
    {
        #region Properties

        [DispalyEvent("EventList_PreviousTag", IsDefault = true)]
        public string DisplayOldTagNumber { get { return PreviousTag?.TagNumber; } }

        public TagModel PreviousTag { get; set; }

        #endregion
    }
}
