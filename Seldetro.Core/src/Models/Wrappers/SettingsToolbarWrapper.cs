/*
 * Toolbar for settings screens whose icons follow its state. The left button shows a menu icon on
 * the main settings menu and a cancel icon elsewhere. The right button shows an apply icon only
 * when a right command exists. When clicked, the left command toggles the side bar menu on the
 * main menu, and otherwise closes the parent view model through the navigation service; both
 * services are resolved from the IoC container at click time.
 */
using System.Windows.Input;
using Seldetro.Core.Infra;
using Seldetro.Core.IProviders;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Wrappers
{
    public class SettingsToolbarWrapper : MvxNotifyPropertyChanged
    {
        private readonly IMvxViewModel _parentViewModel;
        private string _settingsTitle;
        private bool _isOnMainSettingsMenu;
        private string _leftIconPath;
        private string _rightIconPath;
        private ICommand _rightCommand;
        private ICommand _leftCommand;

        public SettingsToolbarWrapper(IMvxViewModel parentViewModel, string settingTitle, bool isOnMainSettings, ICommand rightClickCommand)
        {
            _parentViewModel = parentViewModel;
            // Values are assigned through the property setters rather than the fields, so both
            // icon paths are already computed once construction ends.
            IsOnMainSettingsMenu = isOnMainSettings;
            SettingsTitle = settingTitle;
            RightClickCommand = rightClickCommand;
        }

        public string SettingsTitle { get => _settingsTitle; set => SetProperty(ref _settingsTitle, value); }

        public bool IsOnMainSettingsMenu
        {
            get => _isOnMainSettingsMenu;
            set
            {
                // The icon is recomputed after every assignment, even when the value did not
                // change.
                SetProperty(ref _isOnMainSettingsMenu, value);
                UpdateLeftButtonIcon();
            }
        }

        public string LeftIconPath { get => _leftIconPath; set => SetProperty(ref _leftIconPath, value); }
        public string RightIconPath { get => _rightIconPath; set => SetProperty(ref _rightIconPath, value); }

        public ICommand RightClickCommand
        {
            get => _rightCommand;
            set
            {
                SetProperty(ref _rightCommand, value);
                UpdateRightButtonIcon();
            }
        }

        public ICommand LeftClickCommand => _leftCommand ?? (_leftCommand = new MvxAsyncCommand(OnLeftClickCommand));

        private async global::System.Threading.Tasks.Task OnLeftClickCommand()
        {
            if (IsOnMainSettingsMenu)
                AppServices.GetIocDependcy<IApplicationProvider>().ToggleSideBarMenu();
            else
                await AppServices.GetIocDependcy<IMvxNavigationService>().Close(_parentViewModel);
        }

        private void UpdateLeftButtonIcon()
        {
            LeftIconPath = IsOnMainSettingsMenu ? "mobile_menu" : "cancel";
        }

        private void UpdateRightButtonIcon()
        {
            // With no right command, the path is empty instead of null.
            RightIconPath = RightClickCommand != null ? "apply" : string.Empty;
        }
    }

}
