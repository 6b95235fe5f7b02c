/*
 * Lets the user type an IPv4 address as four separate text parts. The parts are prefilled from the
 * navigation parameter, then the cached last address, then the device's local address. Every part
 * setter clears any earlier reachability result and re-checks the joined string's format. Saving
 * pings the address first. Only on a successful ping is the address cached, used to build the
 * login service base URL, and the view closed. Initialize must run before the view is used: it
 * fills the parts, builds the toolbar bound to the save command, and prepares the confirmation
 * dialog.
 */
namespace Seldetro.Core.ViewModels.Settings
{
    using System.Net;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Attributes;
    using Enums;
    using Helpers;
    using Infra;
    using Interfaces;
    using Models.Infra;
    using Models.Wrappers;
    using MvvmCross;
    using MvvmCross.Commands;
    using ViewModels.General;

    [Versioning(ViewModelType.DirectIpSettingsViewModel)]
    public class DirectIpSettingsViewModel : BaseViewModel<InitParams>, ISettingsSetup, IViewModelWithDialog
    {
        private SettingsToolbarWrapper _settingsToolBarViewModel;
        /// <summary>
        /// Raw address string taken from the navigation parameter or the cache; it is read only
        /// while the parts are being prefilled.
        /// </summary>
        private string _ipFromCacheAsString;

        #region view properties.

        private string _directIpNetworkPartOne;
        private string _directIpNetworkPartTwo;
        private string _directIpHostPartOne;
        private string _directIpHostPartTwo;
        private bool _directIpFormatValid;
        /// <summary>
        /// Null means the current text has not been pinged since its last edit; true or false is
        /// the result of the last ping.
        /// </summary>
        private bool? _directIpValid;
        private bool _validationIpProcessRunning;
        private ICommand _saveCommand;

        public SettingsToolbarWrapper SettingsToolBarViewModel
        {
            get => this._settingsToolBarViewModel;
            set => this.SetProperty(ref this._settingsToolBarViewModel, value);
        }

        /// <summary>
        /// Joins the parts with dots. A null part becomes an empty segment, so the parts "192",
        /// "168", "1" and null give "192.168.1.".
        /// </summary>
        public string DirectIp => $"{this.DirectIpNetworkPartOne}.{this.DirectIpNetworkPartTwo}.{this.DirectIpHostPartOne}.{this.DirectIpHostPartTwo}";

        public string DirectIpNetworkPartOne
        {
            get => this._directIpNetworkPartOne;
            set
            {
                this.SetProperty(ref this._directIpNetworkPartOne, value);
                // Each edit resets the ping result to null, so a save always pings the text
                // currently entered rather than relying on an older result.
                this.ValidateDirectIp();
            }
        }

        public string DirectIpNetworkPartTwo
        {
            get => this._directIpNetworkPartTwo;
            set
            {
                this.SetProperty(ref this._directIpNetworkPartTwo, value);
                this.ValidateDirectIp();
            }
        }

        public string DirectIpHostPartOne
        {
            get => this._directIpHostPartOne;
            set
            {
                this.SetProperty(ref this._directIpHostPartOne, value);
                this.ValidateDirectIp();
            }
        }

        public string DirectIpHostPartTwo
        {
            get => this._directIpHostPartTwo;
            set
            {
                this.SetProperty(ref this._directIpHostPartTwo, value);
                this.ValidateDirectIp();
            }
        }

        public bool DirectIpFormatValid
        {
            get => this._directIpFormatValid;
            set => this.SetProperty(ref this._directIpFormatValid, value);
        }

        public bool? DirectIpValid
        {
            get => this._directIpValid;
            set => this.SetProperty(ref this._directIpValid, value);
        }

        public bool ValidationIpProcessRunning
        {
            get => this._validationIpProcessRunning;
            set => this.SetProperty(ref this._validationIpProcessRunning, value);
        }

        public IDialogViewModel CurrentDialogViewModel { get; set; }

        #endregion

        /// <summary>
        /// Created lazily once. The false argument turns off concurrent execution, so while a
        /// ping-and-save is running the command does not start a second one.
        /// </summary>
        public ICommand SaveCommand =>
            this._saveCommand ?? (this._saveCommand = new MvxAsyncCommand(this.OnSaveCommand, null, false));

        public override async Task Initialize()
        {
            await base.Initialize();
            // The parts are filled before the toolbar is built; each assignment already runs
            // validation through the part setters.
            await this.SetupDirectIpValue();
            this.SettingsToolBarViewModel = new SettingsToolbarWrapper(this,
                this.TextSource["DirectIpSettings_Title"], false, this.SaveCommand)
            {
                LeftIconPath = "cancel",
                RightIconPath = "save"
            };

            this.SetConfirmationDialog();
        }

        private async Task OnCheckIpAddress()
        {
            this.IsLoading = true;
            // The ticker is resolved from the IoC container on every check. Its boolean result
            // replaces DirectIpValid.
            bool isAlive = await Mvx.IoCProvider.Resolve<IIpTicker>().PingIp(this.DirectIp);
            this.DirectIpValid = isAlive;
            this.IsLoading = false;
        }

        private async Task OnSaveCommand()
        {
            await this.OnCheckIpAddress();

            // Both null and false stop the save, leaving the view open with nothing cached.
            if (!this.DirectIpValid.HasValue || !this.DirectIpValid.Value)
            {
                return;
            }

            // The key written here is the same one SetupDirectIpValue reads, so the next visit is
            // prefilled with this address.
            await CacheHelper.InsertObject("LastNetworkIp", this.DirectIp, CacheType.UserAccount);
            await this.AppServices.LoginService.SetBaseUrl($"http://{this.DirectIp}/api", false);
            this.AppServices.NotifyUserProvider.ShowDone();
            await this.AppServices.NavigationService.CloseViewModel(this);
        }


        private async Task SetupDirectIpValue()
        {
            // A non-empty navigation parameter takes precedence over the cached value.
            this._ipFromCacheAsString = this.NavigationParameter?.StringValue;
            if (string.IsNullOrEmpty(this._ipFromCacheAsString))
            {
                this._ipFromCacheAsString = await CacheHelper.GetObject<string>("LastNetworkIp", null, CacheType.UserAccount);
            }

            // The boolean result is ignored. When parsing fails, ipAddress is left null, and the
            // next check tests for that.
            IPAddress.TryParse(this._ipFromCacheAsString, out var ipAddress);

            if (ipAddress != null)
            {
                this.MapIpToDirectIpParts(ipAddress);
                return;
            }

            // Fallback to the device's own address. Its last byte is not copied, so the host part
            // stays for the user to enter. If this also yields null, all parts stay unset.
            IPAddress localIpAddress = IpHelper.GetLocalIpAddress();

            if (localIpAddress != null)
            {
                this.MapIpToDirectIpParts(localIpAddress, false);
                return;
            }
        }

        /// <summary>
        /// Copies bytes 0 to 2 of the address into the first three parts. Byte 3 is copied only
        /// when lastByteMappingNeeded is true; otherwise the fourth part keeps its current value.
        /// </summary>
        private void MapIpToDirectIpParts(IPAddress ipAddress, bool lastByteMappingNeeded = true)
        {
            this.DirectIpNetworkPartOne = IpHelper.GetIpByteAsString(ipAddress, 0);
            this.DirectIpNetworkPartTwo = IpHelper.GetIpByteAsString(ipAddress, 1);
            this.DirectIpHostPartOne = IpHelper.GetIpByteAsString(ipAddress, 2);
            if (lastByteMappingNeeded)
            {
                this.DirectIpHostPartTwo = IpHelper.GetIpByteAsString(ipAddress, 3);
            }
        }

        private void ValidateDirectIp()
        {
            this.DirectIpValid = null;
            this.DirectIpFormatValid = IpHelper.IsIpValid(this.DirectIp);
        }

        private void SetConfirmationDialog()
        {
            // The dialog is built once per Initialize, and all of its texts are looked up in the
            // current TextSource.
            var dialogViewModel = new ConfirmationDialogViewModel(null)
            {
                ConfirmationTitle = this.TextSource["OkGetIt"],
                DialogIcon = "caution",
                DialogTitle = this.TextSource["DirectIpSettings_Description"],
                DialogSubTitle = this.TextSource["DirectIpSettings_AlertFirstDescription"],
                DialogSecondSubTitle = this.TextSource["DirectIpSettings_AlertSecondDescription"],
            };

            this.CurrentDialogViewModel = dialogViewModel;
        }
    }
}
