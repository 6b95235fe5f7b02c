/*
 * Builds the pregnancy-termination event that the shared abortion flow sends when an abortion
 * keeps the cow in the same lactation. The event gets the chosen destination group when one is
 * selected.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Core.Models.Events.MetaData;
using System;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(viewModelType: ViewModelType.AbortionSameLactationActionViewModel, version: "1.0")]
    public class AbortionSameLactationActionViewModel : BaseAbortionActionViewModel
    {
        protected override Models.Events.BaseEventModel GetAbortionEvent()
        {
            AbortionSameLactationEventModel abortionModel = new AbortionSameLactationEventModel()
            {
                Type = Models.Enums.EventType.PregnancyTermination
            };

            // With no group selected, or a selection without a model, DestinationGroup keeps its
            // default value.
            if (GroupSelectedItem?.Model!= null)
            {
                abortionModel.DestinationGroup = GroupSelectedItem.Model.Id;
            }

            return abortionModel;
        }
    }
}
