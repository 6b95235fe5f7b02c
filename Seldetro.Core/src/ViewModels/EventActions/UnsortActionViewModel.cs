using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.NonLactation;

namespace Seldetro.Core.ViewModels.EventActions
{
    /// <summary>
    /// Records an unsort event for the animal, at the chosen start time.
    /// </summary>
    [Versioning(ViewModelType.UnsortActionViewModel, "1.0")]
    public class UnsortActionViewModel : ActionBaseViewModel
    {
        protected override async Task OnSaveCommand()
        {
            var unsort = new UnsortEventModel
            {
                Type = EventType.Unsort
            };
            await SendEventAction(unsort);
        }
    }
}
