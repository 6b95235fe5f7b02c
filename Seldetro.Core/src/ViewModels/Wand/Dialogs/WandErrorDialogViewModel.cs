/*
 * Holds the contents of an error dialog: title, message, button caption, whether the button shows,
 * and a callback for that button. Every value comes from the constructor; the text and visibility
 * properties raise change notifications if reassigned later.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using System;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    [Versioning(ViewModelType.WandErrorDialogViewModel, "1.0")]
    public class WandErrorDialogViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        /// <summary>
        /// Callback for the dialog's button, fixed at construction; nothing in this class invokes
        /// it, and it is null if the caller passes null.
        /// </summary>
        public readonly Func<Task> ButtonAction;

        private string _errorTitle;
        public string ErrorTitle
        {
            get => _errorTitle;
            set => SetProperty(ref _errorTitle, value);
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        private string _buttonText;
        public string ButtonText
        {
            get => _buttonText;
            set => SetProperty(ref _buttonText, value);
        }

        private bool _buttonIsVisible;
        public bool ButtonIsVisible
        {
            get => _buttonIsVisible;
            set => SetProperty(ref _buttonIsVisible, value);
        }

        public WandErrorDialogViewModel(string title, string errorMessage, Func<Task> buttonAction, string buttonText, bool buttonIsVisible)
        {
            ErrorTitle = title;
            ErrorMessage = errorMessage;
            ButtonAction = buttonAction;
            ButtonText = buttonText;
            ButtonIsVisible = buttonIsVisible;
        }
    }
}
