/*
 * Records a positive pregnancy test: save builds a PositivePregnancyCheckEventModel of type
 * EventType.PositivePregnancyTest and hands it to the inherited SendEventAction.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.Lactation;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning( ViewModelType.PositivePregnancyTestActionViewModel, "1.0" )]
    public class PositivePregnancyTestActionViewModel : ActionBaseViewModel
    {
        #region Protected Methods
        protected override async Task OnSaveCommand()
        {
            PositivePregnancyCheckEventModel action = new PositivePregnancyCheckEventModel {
                Type = EventType.PositivePregnancyTest
            };
            await SendEventAction( action );
        }
        #endregion Protected Methods
    }
}
