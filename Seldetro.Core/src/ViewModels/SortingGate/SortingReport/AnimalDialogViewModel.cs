/*
 * Holds the animal passed to Init and uses its name as the dialog title.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingReport
{
    /// <summary>
    /// Dialog for an animal tapped in the sorting report.
    /// </summary>
    [Versioning(ViewModelType.AnimalDialogViewModel, "1.0")]
    public class AnimalDialogViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        private AnimalItem _animalItem;

        public AnimalItem AnimalItem
        {
            get => _animalItem;
            set => SetProperty(ref _animalItem, value);
        }

        public void Init(AnimalItem animalItem)
        {
            AnimalItem = animalItem;
            // The ?. keeps Init from throwing on a null animal, and the title then stays null.
            Title = animalItem?.Name;
        }
    }
}
