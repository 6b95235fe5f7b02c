/*
 * Weaning event with an optional destination group id.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class WeaningEventModel : BaseEventModel
    {
        public int? DestinationGroup { get; set; }
    }
}
