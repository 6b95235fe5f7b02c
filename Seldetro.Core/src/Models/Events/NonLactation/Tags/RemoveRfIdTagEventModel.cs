/*
 * Tag removal event that keeps the previous tag and shows its number. The number is null when no
 * previous tag is set.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Events.MetaData;

namespace Seldetro.Core.Models.Events.NonLactation.Tags
{
    public class RemoveRfIdTagEventModel : TagReplacementEventModel
    {
        #region Properties

        [DispalyEvent("EventList_PreviousTag", IsDefault = true)]
        public string DisplayOldTagNumber { get { return PreviousTag?.TagNumber; } }

        public TagModel PreviousTag { get; set; }

        #endregion
    }
}
