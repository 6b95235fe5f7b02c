/*
 * Holds the display text for a breeding-window dialog. The constructor takes a wrapped breeding
 * window, a group name, a title and a lactation status. It turns them into bindable string
 * properties, and each one raises change notification through SetProperty. No command or later
 * update is declared, so every value is fixed once construction ends.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Wrappers;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.Reports.Dialogs
{
    [Versioning((ViewModelType.BreedingWindowDialogViewModel))]
    public class BreedingWindowDialogViewModel : BaseViewModel<InitParams>,  IDialogViewModel
    {
        private string _animalName;
        private string _groupName;
        private string _status;
        private string _currentValue;
        public BreedingWindowWrapper BreedingWindow { get; }

        public string AnimalName
        {
            get => _animalName;
            set => SetProperty(ref _animalName, value);
        }

        public string GroupName
        {
            get => _groupName;
            set => SetProperty(ref _groupName, value);
        }

        public string Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        public string CurrentValue
        {
            get => _currentValue;
            set => SetProperty(ref _currentValue, value);
        }

        public BreedingWindowDialogViewModel(BreedingWindowWrapper breedingWindow, string groupName, string displayTitle, LactationStatuses lactationStatuses)
        {
            BreedingWindow = breedingWindow;
            // CurrentValue stays null when the window has no current value, so a bound label shows
            // nothing rather than a bare unit. For example, 12 becomes "12 " followed by the
            // translated "Hours" text.
            if (breedingWindow.CurrentValue.HasValue)
            {
                CurrentValue = $"{breedingWindow.CurrentValue} {TextSource["Hours"]}";
            }
            AnimalName = displayTitle;
            GroupName = groupName;
            // The status text is looked up by a key built from the enum type name and the member
            // name, in the form Enum_LactationStatuses_<member>.
            Status = TextSource[$"Enum_{nameof(LactationStatuses)}_{lactationStatuses}"];
        }
    }
}
