namespace Seldetro.Core.ViewModels.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Seldetro.Core.Attributes;
    using Seldetro.Core.Enums;
    using Seldetro.Core.Models.Infra;
    using Seldetro.Core.Models.Wrappers;

    using MvvmCross.Commands;

    /// <summary>
    /// The hidden settings, opened by a long press on the login logo: lists the environments, marks
    /// the current one, and on save switches the app to the chosen one, with its base URL.
    /// </summary>
    [Versioning(ViewModelType.SettingsViewModel)]
    public class SettingsViewModel : BaseViewModel<InitParams>, ISettingsSetup
    {
        private SettingsToolbarWrapper _settingsToolBarViewModel;
        private EnvironmentMode _selectedEnvironment;
        private ICommand _rightButton;
        private ICommand _selectEnvironmentItemCommand;

        public override async Task Initialize()
        {
            await base.Initialize();

            this.SettingsToolBarViewModel = new SettingsToolbarWrapper(this,
                this.TextSource["Menu_Settings"], false, this.RightButton);
            this.SelectedEnvironment = this.AppServices.LoginService.AppEnvironment;
        }

        public SettingsToolbarWrapper SettingsToolBarViewModel
        {
            get => this._settingsToolBarViewModel;
            set => this.SetProperty(ref this._settingsToolBarViewModel, value);
        }

        public List<EnvironmentMode> Environments { get; } = Enum.GetValues(typeof(EnvironmentMode)).Cast<EnvironmentMode>().ToList();

        public EnvironmentMode SelectedEnvironment
        {
            get => this._selectedEnvironment;
            set => this.SetProperty(ref this._selectedEnvironment, value);
        }

        public string BaseUrl => this.AppServices.LoginService.BaseUrl;

        public ICommand RightButton => this._rightButton ??= new MvxAsyncCommand(this.OnSaveCommand);

        public ICommand SelectEnvironmentItemCommand => this._selectEnvironmentItemCommand ??= new MvxCommand
            <EnvironmentMode>(environment => this.SelectedEnvironment = environment);

        /// <summary>
        /// The environment decides the base URL, so saving also points the app at that
        /// environment's server.
        /// </summary>
        private async Task OnSaveCommand()
        {
            await this.AppServices.LoginService.SetEnvironmentMode(this.SelectedEnvironment);
            await this.AppServices.NavigationService.CloseViewModel(this);
        }
    }
}
