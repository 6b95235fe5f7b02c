/*
 * Submits a negative pregnancy test with no extra fields: OnSaveCommand builds a
 * NegativePregnancyCheckEventModel tagged EventType.NegativePregnancyTest and passes it to
 * SendEventAction.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.Lactation;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.NegativePregnancyTestActionViewModel, "1.0")]
    public class NegativePregnancyTestActionViewModel : ActionBaseViewModel
    {

        #region Methods

        protected override async Task OnSaveCommand()
        {
            var negPregTest = new NegativePregnancyCheckEventModel
            {
                Type = EventType.NegativePregnancyTest
            };
            await SendEventAction(negPregTest);
        }
        #endregion

    }
}
