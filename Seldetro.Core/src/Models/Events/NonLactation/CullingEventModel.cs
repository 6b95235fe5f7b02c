/*
 * Two non-lactation events that each add a localized reason: the disqualification event holds a
 * reason name, and the culling event holds a reason id model plus its own days in lactation.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.NonLactation
{

    public class DisqualifiedByBreederEventModel : NonLactationEventModel
    {
        #region Properties

        [DispalyEvent("EventList_ReasonName", IsDefault = true)]
        public DynamicLocalizationModel ReasonName { get; set; }

        #endregion
    }

    public class CullingEventModel : NonLactationEventModel
    {
        #region Properties

        [DispalyEvent("EventList_CullingReason", IsDefault = true)]
        public DynamicLocalizationModelValueId ReasonId { get; set; }

        /// <summary>
        /// This non-nullable int hides the nullable DaysInLactation of BaseEventModel, so the two
        /// are separate values.
        /// </summary>
        [DispalyEvent("EventList_DaysInLactation")]
        public int DaysInLactation { get; set; }

        #endregion
    }
}
