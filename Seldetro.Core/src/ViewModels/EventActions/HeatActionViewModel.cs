/*
 * Submits a heat event with no extra fields: the save handler builds a HeatActionModel tagged
 * EventType.Heat and passes it to SendEventAction.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.Lactation;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.HeatActionViewModel, "1.0")]
    public class HeatActionViewModel : ActionBaseViewModel
    {
        protected override async Task OnSaveCommand()
        {
            var heat = new HeatActionModel
            {
                Type = EventType.Heat
            };
            await SendEventAction(heat);
        }
    }
}
