/*
 * Free-form event identified by a numeric type id, with its name flagged IsDefault under the
 * description key.
 */
using Seldetro.Core.Infra.Attributes;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class GeneralEventModel : BaseEventModel
    {
        #region Properties

        public int TypeId { get; set; }

        [DispalyEvent("EventActionView_Description", IsDefault = true)]
        public string EventName { get; set; }

        #endregion
    }
}
