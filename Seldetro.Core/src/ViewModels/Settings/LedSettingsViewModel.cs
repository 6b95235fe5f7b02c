/*
 * Edits one on/off flag for global LED operation, seeded from the login data each time the view is
 * navigated to. Saving an unchanged flag just closes the view. A changed flag is tracked as an
 * analytics event and sent to the data service. On an error response, a message is shown and the
 * view stays open. On success, the login data is updated, the menu items are rebuilt on the main
 * thread, and the view is closed concurrently.
 */
namespace Seldetro.Core.ViewModels.Settings
{
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Attributes;
    using Enums;
    using Infra;
    using Models.Infra;
    using Models.Led;
    using Models.Wrappers;
    using MvvmCross;
    using MvvmCross.Base;
    using MvvmCross.Commands;

    [Versioning(ViewModelType.LedSettingsViewModel)]
    public class LedSettingsViewModel : BaseViewModel<InitParams>, ISettingsSetup
    {
        private SettingsToolbarWrapper _settingsToolBarViewModel;
        private bool _ledEnable;
        private ICommand _rightButton;

        public SettingsToolbarWrapper SettingsToolBarViewModel
        {
            get => this._settingsToolBarViewModel;
            set => this.SetProperty(ref this._settingsToolBarViewModel, value);
        }

        public bool LedEnable
        {
            get => this._ledEnable;
            set => this.SetProperty(ref this._ledEnable, value);
        }

        public ICommand RightButton => this._rightButton ??= new MvxAsyncCommand(this.OnSaveCommand);

        public override void OnNavigateTo()
        {
            // Reseeded on every navigation, which discards any toggle left unsaved on an earlier
            // visit.
            this.LedEnable = this.AppServices.LoginService.LoginData.IsLedOperationEnabled;
            // The toolbar title comes from the navigation parameter's string, which is
            // dereferenced here without a null check.
            this.SettingsToolBarViewModel = new SettingsToolbarWrapper(this, this.NavigationParameter.StringValue, false, this.RightButton);
            base.OnNavigateTo();
        }

        private async Task OnSaveCommand()
        {
            // Compared against the stored flag, so only a real change reaches the server.
            if (this.LedEnable != this.AppServices.LoginService.LoginData.IsLedOperationEnabled)
            {
                string eventLabel = this.LedEnable
                    ? "turned_on"
                    : "turned_off";
                // Tracked before the request is sent, so the event is recorded even when the
                // request later fails.
                this.AppServices.AnalyticBizModelProvider.TrackEvent(
                    "led_lightning",
                    "eSense_v2_leds_global",
                    eventLabel);

                await this.SetLedLightningActive();
                return;
            }

            await this.AppServices.NavigationService.CloseViewModel(this);
        }

        private async Task SetLedLightningActive()
        {
            this.IsLoading = true;
            try
            {
                var ledOperationRequest = new LedOperationActivationModel()
                {
                    IsEnabled = this.LedEnable
                };

                var responseResult = await this.AppServices.DataService.SetGlobalLedOperationStatus(ledOperationRequest);
                if (responseResult.HasError)
                {
                    this.AppServices.NotifyUserProvider.ShowError(
                        this.TextSource["General_Failed"],
                        this.TextSource["General_InternalServerError"]);

                    // The stored flag is left untouched, so it still differs from LedEnable and a
                    // second save retries the request.
                    return;
                }

                // The stored flag changes only after the server accepts the change, which keeps it
                // matching the server.
                this.AppServices.LoginService.LoginData.IsLedOperationEnabled = this.LedEnable;
                // SetMenuItems is dispatched to the main thread. That task and the close run
                // concurrently, and WhenAll waits for both to finish.
                var reloadMenuTask = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>()
                    .ExecuteOnMainThreadAsync(() => { this.AppServices.AppRepository.SetMenuItems(this.TextSource); });

                var navigateToMainSettingsMenuTask = this.AppServices.NavigationService.CloseViewModel(this);

                await Task.WhenAll(reloadMenuTask, navigateToMainSettingsMenuTask);
            }
            finally
            {
                // Runs on the success, error-response and exception paths alike, so the loading
                // indicator is always cleared.
                this.IsLoading = false;
            }
        }
    }
}
