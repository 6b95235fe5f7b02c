/*
 * Acts as the shell view model that owns the side menu and routes menu, search and
 * push-notification selections to the navigation service. ViewCreated registers this instance as
 * the repository's main view model, binds the menu collection kept in the app repository, builds
 * the menu items, starts application-context initialization and subscribes to LED-operation
 * changes. The first ViewAppeared opens the dashboard and then handles any push model waiting in
 * the repository. When the LED setting changes, the configuration is fetched again and the menu is
 * rebuilt on the main thread.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels
{
    [Versioning(ViewModelType.MainViewModel, "1.0")]
    public class MainViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// Set only from a successful first navigation, so a failed dashboard navigation is retried
        /// on the next appearance.
        /// </summary>
        private bool _alreadyNavigate;
        private ICommand _selectMenuItemCommand;
        private ICommand _selectedEntityCommand;
        private MvxCommand _closeSideBarCommand;
        /// <summary>
        /// Starts as opaque black in ARGB hex form and can be rebound through IconColor.
        /// </summary>
        private string _iconColor = "#FF000000";
        private ICommand _navigateFromPushCommand;

        public override async void ViewCreated()
        {
            try
            {
                base.ViewCreated();

                this.Title = FarmName;

                this.IsLoading = true;

                AppServices.AppRepository.MainVm = this;

                // Reuses a menu collection already held in the repository so that instances share
                // one list, and creates it only on first use.
                if (AppServices.AppRepository.SharedMenuItems == null)
                {
                    this.MenuItems = new ObservableCollection<MenuItemModel>();
                    AppServices.AppRepository.SharedMenuItems = this.MenuItems;
                }
                else
                {
                    this.MenuItems = AppServices.AppRepository.SharedMenuItems;
                }
              
                // Fills the shared menu with entries built from the current localized text source.
                AppServices.AppRepository.SetMenuItems(TextSource);
                // The awaited outer task completes once the async lambda hands back its inner
                // task, so Init may still be running when the subscription below is made and
                // IsLoading is reset.
                await Task.Factory.StartNew(async () => { await AppServices.ApplicationContextService.Init(); });

                // Removing before adding keeps a single subscription on the cache service even if
                // ViewCreated runs more than once.
                AppServices.CacheService.LedOperationActivationChanged -= OnLedOperationActivationChanged;
                AppServices.CacheService.LedOperationActivationChanged += OnLedOperationActivationChanged;
            }
            finally
            {
                // Runs even if setup throws, so the loading indicator is always cleared.
                this.IsLoading = false;
            }
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            if (_alreadyNavigate)
                return;

            // The dashboard is the landing view, and its menu entry is marked selected once it is
            // shown.
            ViewModelType fistViewModel = ViewModelType.DashboardViewModel;

            _alreadyNavigate = await AppServices.NavigationService.NavigateToView(fistViewModel, new InitParams());

            SetLeftMenuSelected(fistViewModel);

            // Handles a push notification stored before the shell appeared; with no stored push
            // model the handler returns at once.
            NavigateFromPushCommand.Execute(null);
        }

        /// <summary>
        /// The getter always reads the repository, so this property and SharedMenuItems are one
        /// collection.
        /// </summary>
        public ObservableCollection<MenuItemModel> MenuItems
        {
            get
            {

                return AppServices.AppRepository.SharedMenuItems;
            }
            set
            {
                AppServices.AppRepository.SharedMenuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }

        public string BaseUrl
        {
            get
            {
                // Exposes the login service's base URL only in dev mode; in any other mode
                // bindings get an empty string.
                return AppConsts.IsDevMode() ? AppServices.LoginService.BaseUrl : string.Empty;
            }
        }

        public string IconColor
        {
            get { return _iconColor; }
            set { SetProperty(ref _iconColor, value); }
        }

        public ICommand SelectMenuItemCommand
        {
            get
            {
                _selectMenuItemCommand = _selectMenuItemCommand ?? new MvxAsyncCommand<MenuItemModelBase>(OnSelectedMenuItemCommand);
                return _selectMenuItemCommand;
            }
        }

        public ICommand SelectedEntityCommand
        {
            get
            {
                _selectedEntityCommand = _selectedEntityCommand ?? new MvxAsyncCommand<SearchEntity>(OnSelectedEntityCommand);
                return _selectedEntityCommand;
            }
        }

        public MvxCommand CloseSideBarCommand
        {
            get
            {
                _closeSideBarCommand = _closeSideBarCommand ?? new MvxCommand(CloseSideBarMenu);

                return _closeSideBarCommand;
            }
        }

        public string FarmName
        {
            get
            {

                // Null-safe down the chain, so it gives an empty title before login data exists.
                return AppServices.LoginService?.LoginData?.FarmName ?? string.Empty;
            }
        }

        public bool IsQuickSortAvailable
        {
            get
            {

                // Reads false while LoginData is null.
                return AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;
            }
        }

        private void CloseSideBarMenu()
        {
            AppServices.ApplicationProvider.CloseSideBarMenu();
        }

        /// <summary>
        /// Side-menu handler: it gates suspended items, handles logout and analytics, then either
        /// raises the secondary-menu event or navigates with the item's parameters.
        /// </summary>
        private async Task OnSelectedMenuItemCommand(MenuItemModelBase item)
        {
            if (item == null)
                return;

            // The secondary menu opens inside the side bar, so the bar stays open only for that
            // entry.
            if (item.ViewModelType != ViewModelType.SecondaryMenuViewModel)
                CloseSideBarMenu();

            // In suspend mode, items flagged as suspend-only show a message and do not navigate,
            // although the side bar has already been closed.
            if (AppServices.BizModelRepository.IsSuspendMode && item.IsSuspend)
            {
                AppServices.BizModelRepository.ShowSuspendModeMessage();
                return;
            }

            // Logout is tracked and performed here, and the switch below then still navigates to
            // the login view.
            if (item.ViewModelType == ViewModelType.LoginViewModel)
            {
                AppServices.AnalyticBizModelProvider.TrackEvent("logout", string.Empty, AppServices.BizModelRepository.IsFinishingPackage);
                await AppServices.LoginService.Logout(true);
            }
            else if (item.ViewModelType == ViewModelType.WebPageViewModel)
            {
                ((IAnalytic)AppServices.AnalyticProvider).TrackEvent("outbound_link", "click", "contact_us");
            }

            // The secondary menu raises OnNavigatedToMilkingMenu instead of navigating, and it
            // leaves the menu selection unchanged.
            if (item.ViewModelType == ViewModelType.SecondaryMenuViewModel)
            {
                OnNavigatedToMilkingMenu?.Invoke();
            }
            else
            {
                SetLeftMenuSelected(item.ViewModelType);

                // The item's Parameters pick the navigation overload: a string is passed as is, an
                // InitParams is passed through, and anything else, including null, gets a fresh
                // InitParams.
                switch (item.Parameters)
                {
                    case string s:
                        await AppServices.NavigationService.NavigateToView<string>(item.ViewModelType, s);
                        break;
                    case InitParams initParams:
                        await AppServices.NavigationService.NavigateToView<InitParams>(item.ViewModelType, initParams);
                        break;
                    default:
                        await AppServices.NavigationService.NavigateToView<InitParams>(item.ViewModelType, new InitParams());
                        break;
                }

                // Runs any action attached to the item after navigation has completed.
                item.NavigationAction?.Invoke();
            }
        }

        public event Action OnNavigatedToMilkingMenu;

        public event Action OnNavigatedToMainMenu;

        public void ToMainMenu()
        {
            OnNavigatedToMainMenu?.Invoke();
        }

        public async Task CloseMainViewModel()
        {
            await AppServices.NavigationService.CloseViewModel(this);
        }

        /// <summary>
        /// Marks as selected every menu item whose type matches and clears all others, so selecting
        /// Dashboard leaves only the dashboard entry selected; NaN leaves the selection untouched.
        /// </summary>
        private void SetLeftMenuSelected(ViewModelType viewModelType)
        {
            if (viewModelType == ViewModelType.NaN)
                return;

            foreach (MenuItemModel mb in MenuItems)
            {
                mb.IsSelected = mb.ViewModelType == viewModelType;
            }
        }

        public ICommand NavigateFromPushCommand
        {
            get
            {
                _navigateFromPushCommand = _navigateFromPushCommand ?? new MvxAsyncCommand(OnNavigateFromPushCommand);
                return _navigateFromPushCommand;
            }
        }

        /// <summary>
        /// Consumes the repository's pending push model: it picks a graph tab from the alert type
        /// and opens the group or cow card, then clears the model.
        /// </summary>
        private async Task OnNavigateFromPushCommand()
        {
            if (AppServices.AppRepository.CurrentPushModel == null)
                return;

            AppServices?.ApplicationProvider?.CloseSideBarMenu();
            InitParams initParams = new InitParams();
            PushNotificationModel pushModel = AppServices.AppRepository.CurrentPushModel;
            // Alert types not listed here leave NavigationParams unset, so the card opens with its
            // default content.
            switch (pushModel.PushAlertType)
            {
                case PushNotificationAlertType.PreCalving:
                case PushNotificationAlertType.PostCalving:
                case PushNotificationAlertType.Distress:
                case PushNotificationAlertType.NewCowInHealth:
                case PushNotificationAlertType.FinishingHealthReport:
                    initParams.NavigationParams = Navigation.CowCardHealthGraph;
                    break;
                case PushNotificationAlertType.NewCowInHeat:
                    initParams.NavigationParams = Navigation.CowCardHeatGraph;
                    break;
                case PushNotificationAlertType.GroupRoutine:
                    initParams.NavigationParams = Navigation.GroupRoutineRuminationGraph;
                    break;
            }

            // Only a GroupRoutine alert with a group id opens the group card; a GroupRoutine
            // without one falls through to the cow card when a cow id is present.
            if (pushModel.GroupId.HasValue && pushModel.PushAlertType == PushNotificationAlertType.GroupRoutine)
            {
                initParams.EntityId = (int)pushModel.GroupId.Value;
                await AppServices.NavigationService.NavigateToView(ViewModelType.GroupCardViewModel, initParams);

            }
            else if (pushModel.CowId.HasValue)
            {
                initParams.EntityId = (int)pushModel.CowId.Value;
                await AppServices.NavigationService.NavigateToView(ViewModelType.CowCardViewModel, initParams);
            }

            // Cleared even when no id was available and nothing was opened, so the same push is
            // never handled twice.
            AppServices.AppRepository.CurrentPushModel = null;
        }

        private async Task OnSelectedEntityCommand(SearchEntity entity)
        {
            // A missing entity or an id of 0 is ignored.
            if (entity == null || entity.EntityId == 0)
                return;

            InitParams initParams = new InitParams { EntityId = entity.EntityId };
            // Cow, male, young-stock and tag results all open the cow card, and groups open the
            // group card; any other type does nothing.
            switch (entity.EntityType)
            {
                case EntityTypes.Cow:
                case EntityTypes.Male:
                case EntityTypes.YoungStock:
                case EntityTypes.Tag:
                    await AppServices.NavigationService.NavigateToView(ViewModelType.CowCardViewModel, initParams);
                    break;
                case EntityTypes.Group:
                    await AppServices.NavigationService.NavigateToView(ViewModelType.GroupCardViewModel, initParams);
                    break;

            }
        }

        /// <summary>
        /// Re-reads the server configuration when the cache service reports an LED-activation
        /// change and updates the local LED flags only when the server's enabled flag differs from
        /// the local one.
        /// </summary>
        private async void OnLedOperationActivationChanged()
        {
            WebResult<Models.System.Login.LoginModel> result = await AppServices.DataService.GetConfiguration();

            if (AppServices?.LoginService?.LoginData == null)
                return;

            if (result.SucessWithData && result.Data.IsLedOperationEnabled != AppServices.LoginService.LoginData.IsLedOperationEnabled)
            {
                AppServices.LoginService.LoginData.IsLedOperationSupported = result.Data.IsLedOperationSupported;
                // The local flag is true only if LED operation is supported, enabled on the
                // server, the user is not an external user and suspend mode is off; for example, a
                // server value of true for an external user still leaves the flag false.
                AppServices.LoginService.LoginData.IsLedOperationEnabled = AppServices.LoginService.LoginData.IsLedOperationSupported && result.Data.IsLedOperationEnabled
                        && AppServices.LoginService.LoginData.User.FarmRole != Models.System.Login.FarmRole.ExternalUser
                        && !AppServices.BizModelRepository.IsSuspendMode;

                // The menu collection is bound to the UI, so it is rebuilt through the main-thread
                // dispatcher rather than on the thread this handler resumes on.
                var mainThreadAsyncDispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
                if (mainThreadAsyncDispatcher != null)
                {
                    await mainThreadAsyncDispatcher.ExecuteOnMainThreadAsync(() =>
                    {
                        AppServices?.AppRepository?.SetMenuItems(TextSource);
                    });
                }
            }
        }
    }
}
