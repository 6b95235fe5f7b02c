/*
 * Builds the event recorded for an abortion action: an abortion event model that carries the
 * chosen destination group's id when a selected group has a model.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Core.Models.Enums;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.AbortionActionViewModel)]
    public class AbortionActionViewModel : BaseAbortionActionViewModel
    {
        protected override BaseEventModel GetAbortionEvent()
        {
            var abortion = new AbortionEventModel { Type = EventType.Abortion };

            // With no selection, or a selection without a model, DestinationGroup keeps its
            // default value.
            if (GroupSelectedItem?.Model != null)
            {
                abortion.DestinationGroup = GroupSelectedItem.Model.Id;
            }

            return abortion;
        }
    }
}
