/*
 * Gives setup screens a shared set of actions. The toolbar is handed three virtual handlers in the
 * constructor: cancel, apply without saving, and save preferences. By default each of them goes
 * through CloseSetup, which hides the keyboard and closes the screen. SaveCommand and ResetCommand
 * call their own virtuals, which by default only hide the keyboard and do nothing. Derived screens
 * override these handlers, and they keep the close only if they call the base method.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Wrappers;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.Setup
{
    /// <summary>
    /// Base of the setup screens (chart setup, filters, sort): a toolbar with cancel, apply and
    /// save-preferences buttons, a menu with save and reset, and a list of setup rows.
    /// </summary>
    [Versioning(ViewModelType.BaseSetupViewModel, "1.0")]
    public abstract class BaseSetupViewModel<T> : BaseViewModel<T>
    {
        private ActionEventToolbarWrapper _toolbarWrapper;
        private string _mainSectionText;
        private ObservableCollection<SetupInfoWrapper> _mainRowsInfo;
        private ICommand _saveCommand;
        private ICommand _resetCommand;

        protected BaseSetupViewModel()
        {
            // Method groups of virtual methods bind to the most derived override, even in the base
            // constructor, so the toolbar runs the derived screen's handlers.
            ToolbarWrapper = new ActionEventToolbarWrapper(OnCancel, OnApplyWithoutSavingCommand, SavePreferencesCommand);
            // Starts empty rather than null, so bindings always have a collection.
            MainRowsInfo = new ObservableCollection<SetupInfoWrapper>();
        }

        public ActionEventToolbarWrapper ToolbarWrapper
        {
            get => _toolbarWrapper;
            set => SetProperty(ref _toolbarWrapper, value);
        }

        public string MainSectionText
        {
            get => _mainSectionText;
            set => SetProperty(ref _mainSectionText, value);
        }

        public ObservableCollection<SetupInfoWrapper> MainRowsInfo
        {
            get => _mainRowsInfo;
            set => SetProperty(ref _mainRowsInfo, value);
        }

        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new MvxAsyncCommand(OnSaveCommand));

        public ICommand ResetCommand => _resetCommand ?? (_resetCommand = new MvxAsyncCommand(OnResetCommand));

        protected virtual Task OnSaveCommand()
        {
            // The default save only hides the keyboard; unlike the toolbar actions it does not
            // close the screen.
            AppServices.ApplicationProvider.HideKeyBoard();
            return Task.CompletedTask;
        }

        protected virtual Task OnResetCommand()
        {
            // Reset does nothing by default.
            return Task.CompletedTask;
        }

        protected virtual async Task OnCancel()
        {
            await CloseSetup();
        }

        protected virtual async Task OnApplyWithoutSavingCommand()
        {
            await CloseSetup();
        }

        protected virtual async Task SavePreferencesCommand()
        {
            await CloseSetup();
        }

        private async Task CloseSetup()
        {
            // The keyboard is hidden before the screen closes, for all three toolbar actions.
            AppServices.ApplicationProvider.HideKeyBoard();
            await AppServices.NavigationService.CloseViewModel(this);
        }
    }
}
