/*
 * Builds the settings menu list each time the view appears and acts on taps according to each
 * item's settings type. ViewAppearing sets the toolbar title, awaits InitSettingItems and then
 * tracks the view. InitSettingItems reads the login data, the cache and the environment mode to
 * decide which items to add. SelectMenuItemCommand passes the tapped item to
 * OnSelectedSettingsItemCommand, which navigates, opens a browser or cycles the user role in
 * place. IsNavigatedFromLogin is read by both paths: it cuts the menu down and is passed on to the
 * language screen.
 */
namespace Seldetro.Core.ViewModels.Settings
{
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Attributes;
    using Enums;
    using Helpers;
    using Infra;
    using Models.Infra;
    using Models.Settings;
    using Models.System.BizModel;
    using Models.Wrappers;
    using MvvmCross.Commands;

    /// <summary>
    /// Builds the settings menu each time it appears; coming from login gives only language and
    /// direct IP.
    /// </summary>
    [Versioning(ViewModelType.MainSettingsViewModel)]
    public class MainSettingsViewModel : BaseViewModel<InitParams>, ISettingsSetup
    {
        #region Private Fields

        private ICommand _selectMenuItemCommand;
        private SettingsToolbarWrapper _settingsToolBarViewModel;
        private ObservableCollection<SettingsItemModel> _settingsMenuItems;

        #endregion

        #region Public Properties

        /// <summary>
        /// The command is created on the first read and kept, so every later read returns the same
        /// instance.
        /// </summary>
        public ICommand SelectMenuItemCommand =>
            this._selectMenuItemCommand ?? (this._selectMenuItemCommand = new MvxAsyncCommand<SettingsItemModel>(this.OnSelectedSettingsItemCommand));

        public SettingsToolbarWrapper SettingsToolBarViewModel
        {
            get => this._settingsToolBarViewModel;
            // SetProperty raises a change notification only when the value differs, so the view
            // rebinds only when the toolbar object is replaced.
            set => this.SetProperty(ref this._settingsToolBarViewModel, value);
        }

        public ObservableCollection<SettingsItemModel> SettingsMenuItems
        {
            get => this._settingsMenuItems;
            // InitSettingItems assigns a new collection on each appearance, and this setter's
            // notification is what makes the view pick up the rebuilt list.
            set => this.SetProperty(ref this._settingsMenuItems, value);
        }

        /// <summary>
        /// True only when opened with the LoginSettings navigation parameter; this limits the menu
        /// and hides the main-menu toolbar state.
        /// </summary>
        public bool IsNavigatedFromLogin => this.NavigationParameter?.NavigationParams == Navigation.LoginSettings;

        #endregion

        public MainSettingsViewModel()
        {
            // Made in the constructor with an empty title so ViewAppearing can set the localized
            // title without a null check.
            this.SettingsToolBarViewModel = new SettingsToolbarWrapper(this, string.Empty, true, null);
        }

        #region Life Cycle

        /// <summary>
        /// async void: an exception in the menu build is not returned to the caller.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            // The title is set before the menu is awaited, so it is in place during the build; the
            // LED screen later receives this same title.
            this.SettingsToolBarViewModel.SettingsTitle = this.TextSource["Menu_Settings"];

            await this.InitSettingItems();
            // Tracking runs only after the menu build finishes, so a build that throws is never
            // tracked.
            this.AppServices.AnalyticBizModelProvider.TrackView("settings");
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The list is rebuilt from scratch on each appearance, so labels such as the language and
        /// LED state show current values.
        /// </summary>
        private async Task InitSettingItems()
        {
            // Language is the first item on both the login path and the normal path.
            this.SettingsMenuItems = new ObservableCollection<SettingsItemModel>
            {
                new SettingsItemModel
                {
                    Title = this.TextSource["Language"],
                    SettingsType = SettingsType.Language,
                    SecondaryInfoTitle = this.AppServices.LocalizationService.GetCurrentLanguageCodeTranslation(),
                }
            };

            if (this.IsNavigatedFromLogin)
            {
                // Only this path writes the flag; the normal path leaves the toolbar's current
                // value unchanged.
                this.SettingsToolBarViewModel.IsOnMainSettingsMenu = false;
                // Reads the last stored IP from the user-account cache, with null as the fallback
                // value.
                var lastIpFromCache = await CacheHelper.GetObject<string>("LastNetworkIp", null, CacheType.UserAccount);
                // When nothing is cached the menu shows the localized "not found" text, which is
                // also passed to the IP screen.
                var ipAddress = string.IsNullOrEmpty(lastIpFromCache) ? this.TextSource["NotFoundError"] : lastIpFromCache;

                this.SettingsMenuItems.Add(new SettingsItemModel
                {
                    Title = this.TextSource["DirectIpSettings_Title"],
                    SettingsType = SettingsType.IpAddress,
                    SecondaryInfoTitle = ipAddress,
                });

                // The early return leaves the login menu with exactly two items, language and
                // direct IP, and skips every item below.
                return;
            }

            // Comparing to true means a null LoginData counts as unsupported, so the LED item is
            // left out.
            if (this.AppServices.LoginService.LoginData?.IsLedOperationSupported == true)
            {
                // In suspend mode the LED item is still listed but disabled, and the tap handler
                // returns early for it.
                this.SettingsMenuItems.Add(new SettingsItemModel
                {
                    Title = this.TextSource["MenuItemLedSetting"],
                    SettingsType = SettingsType.LedOperation,
                    SecondaryInfoTitle = 
                        this.AppServices.LoginService.LoginData.IsLedOperationEnabled 
                            ? this.TextSource["General_Enabled"] 
                            : this.TextSource["General_Disabled"],
                    IsEnabled = !this.AppServices.BizModelRepository.IsSuspendMode
                });
            }

            // Routine events need both the enhanced farm mode and the premium bundle.
            if (this.AppServices.LoginService.FarmModePlan == Models.Enums.FarmMode.Enhanced
                && this.AppServices.LoginService.LoginData.BizModeParameters.ApplicationBundle ==
                ApplicationPlan.Premium)
            {
                this.SettingsMenuItems.Add(new SettingsItemModel
                {
                    Title = this.TextSource["GroupsRoutineEvents_SettingsTitle"],
                    SettingsType = SettingsType.GroupsRoutineEvents,
                });
            }

            // Regulatory information and data sharing are added on every build that does not come
            // from login.
            this.SettingsMenuItems.Add(new SettingsItemModel
            {
                Title = this.TextSource["RegulatoryInformation_SettingsTitle"],
                SettingsType = SettingsType.RegulatoryInformation,
            });

            this.SettingsMenuItems.Add(new SettingsItemModel
            {
                Title = this.TextSource["DataSharingLogIn_Title"],
                SettingsType = SettingsType.DataSharing,
            });

            // A dev-mode build adds a role-cycling item. Its secondary text starts as the current
            // role name, and ChangeUserRole rewrites it.
            if (AppConsts.IsDevMode())
            {
                this.SettingsMenuItems.Add(new SettingsItemModel()
                {
                    Title = "View Only User",
                    SettingsType = SettingsType.UserFarmRole,
                    SecondaryInfoTitle = this.AppServices.LoginService.LoginData.User.FarmRole.ToString()
                });
            }

            // This check reads the login service's environment rather than AppConsts, so it can be
            // true or false apart from the dev-mode item above.
            if (this.AppServices.LoginService.AppEnvironment == EnvironmentMode.Dev)
            {
                this.SettingsMenuItems.Add(new SettingsItemModel() { Title = "Dialog Tester Runner", SettingsType = SettingsType.DialogTesterRunner });
            }
        }

        private async Task OnSelectedSettingsItemCommand(SettingsItemModel item)
        {
            // Disabled items are ignored, which covers the LED item in suspend mode.
            if (!item.IsEnabled)
            {
                return;
            }

            switch (item.SettingsType)
            {
                case SettingsType.Language:
                    // Passes the current language code and the login flag, so the language screen
                    // knows which context opened it.
                    await this.AppServices.NavigationService.NavigateToView(ViewModelType.LanguageSettingsViewModel, new InitParams()
                    {
                        StringValue = this.AppServices.LocalizationService.UserLanguageCode,
                        BooleanValue = this.IsNavigatedFromLogin
                    });
                    break;

                case SettingsType.LedOperation:
                    // View-only users can see the LED item but the tap does nothing.
                    if (!this.IsViewOnlyUser)
                    {
                        // The toolbar title is passed on as this screen's string parameter.
                        await this.AppServices.NavigationService.NavigateToView(ViewModelType.LedSettingsViewModel, new InitParams()
                        {
                            StringValue = this.SettingsToolBarViewModel.SettingsTitle
                        });
                    }
                    break;
                case SettingsType.GroupsRoutineEvents:
                    // The tapped item's localized title becomes the string parameter of the
                    // routine events list.
                    await this.AppServices.NavigationService.NavigateToView(
                        ViewModelType.GroupRoutineEventsListViewModel,
                        new InitParams() { StringValue = item.Title });
                    break;

                case SettingsType.RegulatoryInformation:
                    // The browser is opened with a synchronous call, so nothing is awaited in this
                    // branch.
                    var url = $"{AppConsts.Url.GetRegulatoryInformationLink()}";
                    this.AppServices.ApplicationProvider.OpenWebBrowser(url);
                    break;

                case SettingsType.DataSharing:
                    await this.AppServices.NavigationService.NavigateToView(ViewModelType.DataSharingLogInViewModel);
                    break;
                
                case SettingsType.UserFarmRole:
                    // No navigation happens here; the role changes in place and the tapped item's
                    // text is updated.
                    this.ChangeUserRole(item);
                    break;

                case SettingsType.DialogTesterRunner:
                    await this.AppServices.NavigationService.NavigateToView(ViewModelType.DialogTesterRunnerViewModel);
                    break;

                case SettingsType.IpAddress:
                    // Passes the text shown on the item, which is either the cached IP or the
                    // localized not-found text.
                    await this.AppServices.NavigationService.NavigateToView(ViewModelType.DirectIpSettingsViewModel, new InitParams()
                    {
                        StringValue = item.SecondaryInfoTitle
                    });
                    break;
                default:
                    // Any settings type without a case here is logged rather than ignored.
                    this.AppServices.LogService.LogInfoAndBreak($"Missing SettingsType {item.SettingsType}");
                    break;
            }
        }

        /// <summary>
        /// Cycles the local user role through a fixed order; after ExternalUser it wraps to Admin.
        /// </summary>
        private void ChangeUserRole(SettingsItemModel item)
        {
            var farmRolesList = new System.Collections.Generic.List<Models.System.Login.FarmRole>
            {
                Models.System.Login.FarmRole.Admin,
                Models.System.Login.FarmRole.Farmer,
                Models.System.Login.FarmRole.FarmManager,
                Models.System.Login.FarmRole.SuperUser,
                Models.System.Login.FarmRole.ExternalUser
            };

            // A role not in the list gives -1, so the next role becomes Admin.
            var index = farmRolesList.IndexOf(this.AppServices.LoginService.LoginData.User.FarmRole);
            // For example, ExternalUser is at index 4, which equals Count - 1, so it wraps to
            // Admin; Farmer at index 1 moves to FarmManager at index 2.
            if (index == farmRolesList.Count - 1)
            {
                this.AppServices.LoginService.LoginData.User.FarmRole = farmRolesList[0];
            }
            else
            {
                this.AppServices.LoginService.LoginData.User.FarmRole = farmRolesList[index + 1];
            }

            // Writes the new role name back into the item so the menu row shows the role that was
            // just set.
            item.SecondaryInfoTitle = this.AppServices.LoginService.LoginData.User.FarmRole.ToString();
        }

        #endregion
    }
}
