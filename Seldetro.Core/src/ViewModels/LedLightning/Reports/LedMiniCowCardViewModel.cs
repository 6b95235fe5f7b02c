using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.WorkingList;
using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Core.ViewModels.LedLightning.Reports
{
    /// <summary>
    /// The short animal card of the LED lighting report; it shows the same card as the wand's.
    /// </summary>
    [Versioning(ViewModelType.LedMiniCowCardViewModel, "1.0")]
    public class LedMiniCowCardViewModel : WandMiniCowCardViewModel
    {
        public LedMiniCowCardViewModel(WorkingListAnimalData animalData) : base(animalData)
        {
        }
    }
}
