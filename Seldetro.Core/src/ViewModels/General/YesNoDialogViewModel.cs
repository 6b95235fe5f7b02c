/*
 * Yes/no dialog view model with configurable texts, colours and button titles, running one
 * caller-supplied async function per button. The Yes and No commands are created on first read and
 * then cached. Each command awaits its function only when one was given.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.General
{
    [Versioning(ViewModelType.YesNoDialogViewModel)]
    public class YesNoDialogViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        #region Fields ...
        /// <summary>
        /// Either function may be null; both are fixed at construction.
        /// </summary>
        private readonly Func<Task> _yesFunction;
        private readonly Func<Task> _noFunction;

        private string _dialogTextColor;
        private string _yesButtonColor;
        private string _noButtonColor;
        private string _dialogTitle;
        private string _dialogText;
        private string _dialogSecondText;
        private string _yesButtonTitle;
        private string _noButtonTitle;
        private ICommand _yesCommand;
        private ICommand _noCommand;
        #endregion

        #region Properties

        public string DialogTextColor
        {
            get => _dialogTextColor;
            set => SetProperty(ref _dialogTextColor, value);
        }
        public string YesButtonColor
        {
            get => _yesButtonColor;
            set => SetProperty(ref _yesButtonColor, value);
        }
        public string NoButtonColor
        {
            get => _noButtonColor;
            set => SetProperty(ref _noButtonColor, value);
        }
        public string DialogTitle
        {
            get => _dialogTitle;
            set => SetProperty(ref _dialogTitle, value);
        }
        public string DialogText
        {
            get => _dialogText;
            set => SetProperty(ref _dialogText, value);
        }
        public string DialogSecondText
        {
            get => _dialogSecondText;
            set => SetProperty(ref _dialogSecondText, value);
        }

        /// <summary>
        /// The buttons' titles; a caller that gives none gets a plain yes and no.
        /// </summary>
        public string YesButtonTitle
        {
            // The fallback applies only while the stored title is null, so an empty string is
            // shown as is and setting null brings back the default text.
            get => _yesButtonTitle ?? TextSource["Dailog_Bool_Yes"];
            set => SetProperty(ref _yesButtonTitle, value);
        }
        public string NoButtonTitle
        {
            get => _noButtonTitle ?? TextSource["Dailog_Bool_No"];
            set => SetProperty(ref _noButtonTitle, value);
        }

        public ICommand YesCommand =>
            _yesCommand = _yesCommand ?? new MvxAsyncCommand(OnYesCommand);

        public ICommand NoCommand =>
            _noCommand = _noCommand ?? new MvxAsyncCommand(OnNoCommand);
        #endregion
        /// <summary>
        /// noFunction is optional; without it the No command completes without doing anything.
        /// </summary>
        public YesNoDialogViewModel(Func<Task> yesFunction, Func<Task> noFunction = null)
        {
            _yesFunction = yesFunction;
            _noFunction = noFunction;
        }

        private async Task OnYesCommand()
        {
            // A null function is skipped, and exceptions thrown by the function are not caught
            // here.
            if (_yesFunction != null)
            {
                await _yesFunction.Invoke();
            }
        }

        private async Task OnNoCommand()
        {
            if (_noFunction != null)
            {
                await _noFunction.Invoke();
            }
        }
    }
}
