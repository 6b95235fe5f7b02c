/*
 * Shows a small card for one working-list animal, with an icon chosen from its lactation status
 * and the animal's name as the title, and can open that animal's full cow card.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.WorkingList;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    [Versioning(ViewModelType.WandMiniCowCardViewModel, "1.0")]
    public class WandMiniCowCardViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        private string _iconName;
        public string IconName
        {
            get => _iconName;
            set => SetProperty(ref _iconName, value);
        }

        private WorkingListAnimalData _animalData;
        public WorkingListAnimalData AnimalData
        {
            get => _animalData;
            set => SetProperty(ref _animalData, value);
        }


        public WandMiniCowCardViewModel(WorkingListAnimalData animalData)
        {
            // animalData must not be null, since its Status and AnimalName are read right after.
            _animalData = animalData;
            IconName = ReportHelper.GetLactationStatus(animalData.Status);
            Title = animalData.AnimalName;
        }

        public async Task OnGoToAnimalCard()
        {
            // Navigation happens only for a present animal with a nonzero ID, which is passed as
            // EntityId to the cow card view.
            if (AnimalData != null && AnimalData.AnimalId != 0)
            {
                await AppServices.NavigationService.NavigateToView<InitParams>(ViewModelType.CowCardViewModel, new InitParams { EntityId = AnimalData.AnimalId });
            }
        }

    }
}
