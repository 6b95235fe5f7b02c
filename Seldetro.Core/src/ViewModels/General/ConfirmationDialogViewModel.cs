/*
 * Dialog view model that shows an icon, a title, two subtitles and a confirm label, and runs a
 * caller-supplied async function when ConfirmationCommand executes. Each text property raises
 * change notifications through SetProperty, so the view updates when a caller sets them after
 * construction.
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
    [Versioning(ViewModelType.ConfirmationDialogViewModel)]
    public class ConfirmationDialogViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        /// <summary>
        /// Set once at construction and may be null, in which case confirming does nothing.
        /// </summary>
        private readonly Func<Task> _confirmationFunction;

        #region Fields ...
        private string _dialogIcon;
        private string _dialogTitle;
        private string _dialogSubTitle;
        private string _dialogSecondSubTitle;
        private string _confirmationTitle;
        private ICommand _confirmationCommand;
        #endregion

        #region Properties

        public string DialogIcon
        {
            get => _dialogIcon;
            set => SetProperty(ref _dialogIcon, value);
        }
        public string DialogTitle
        {
            get => _dialogTitle;
            set => SetProperty(ref _dialogTitle, value);
        }

        public string DialogSubTitle
        {
            get => _dialogSubTitle;
            set => SetProperty(ref _dialogSubTitle, value);
        }

        public string DialogSecondSubTitle
        {
            get => _dialogSecondSubTitle;
            set => SetProperty(ref _dialogSecondSubTitle, value);
        }

        public string ConfirmationTitle
        {
            get => _confirmationTitle;
            set => SetProperty(ref _confirmationTitle, value);
        }

        /// <summary>
        /// The command is created on first read and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public ICommand ConfirmationCommand =>
            _confirmationCommand = _confirmationCommand ?? new MvxAsyncCommand(OnConfirmationCommand);
        #endregion

        public ConfirmationDialogViewModel(Func<Task> confirmationFunction)
        {
            _confirmationFunction = confirmationFunction;
        }

        private async Task OnConfirmationCommand()
        {
            // A null function is skipped; exceptions thrown by the function are not caught here.
            if (_confirmationFunction != null)
            {
                await _confirmationFunction.Invoke();
            }
        }
    }
}
