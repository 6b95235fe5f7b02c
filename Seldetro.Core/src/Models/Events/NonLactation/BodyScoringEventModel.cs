/*
 * Body scoring event adding one numeric score, flagged IsDefault in its display attribute.
 */
using Seldetro.Core.Infra.Attributes;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class BodyScoringEventModel : NonLactationEventModel
    {
        [DispalyEvent("EventList_BodyScoring", IsDefault = true)]
        public double BodyScoring { get; set; }
    }
}
