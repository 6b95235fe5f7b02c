/*
 * Holds app-wide UI state shared between view models: the current main and menu view models, the
 * current push and chart settings, sort filters keyed by string, and the side menu item list.
 * MenuIconColor forwards every new color to whichever of the two view models exist, so observers
 * can recolor the icon without holding the view models. SetMenuItems rebuilds the shared menu in
 * place from login flags, resolved services and the dev-mode switch, and keeps the previously
 * selected entry selected. Building the menu does nothing until SharedMenuItems has been assigned.
 */
using MvvmCross;
using System.Collections.Generic;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Filters;
using Seldetro.Core.ViewModels.Menus;
using Seldetro.Core.Models.Infra;
using System.Collections.ObjectModel;
using System.Linq;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.ViewModels;

namespace Seldetro.Core.Repositories
{
    public class AppRepository : IAppRepository
    {
        #region Ctor

        public AppRepository()
        {
            // Created once here and exposed get-only, so every caller works on the same
            // dictionary.
            SortFilterCollection = new Dictionary<string, SortFilterModel>();
        }

        #endregion

        #region IAppRepository implementation

        public MainViewModel MainVm
        {
            get;
            set;
        }

        public MenuViewModel MenuVm
        {
            get;
            set;
        }

        public PushNotificationModel CurrentPushModel
        {
            get;
            set;
        }

        public Dictionary<string, SortFilterModel> SortFilterCollection
        {
            get;
        }

        public ViewModels.Chart.IChartSettingViewModel<Models.Chart.Setup.BaseSetupModel> CurrentChartSetting
        {
            get;
            set;
        }

        public ObservableCollection<MenuItemModel> SharedMenuItems
        {
            get;
            set;
        }

        /// <summary>
        /// Starts with the same value IpIconObserver assigns for the proxy and for production.
        /// </summary>
        private string _menuIconColor = "#FF000000";

        public string MenuIconColor
        {
            get
            {
                return _menuIconColor;
            }
            set
            {
                // The color is forwarded even when it equals the current one, and the backing
                // field is updated last.
                if (MainVm != null)
                {
                    MainVm.IconColor = value;
                }
                if (MenuVm != null)
                {
                    MenuVm.IconColor = value;
                }
                _menuIconColor = value;
            }
        }

        /// <summary>
        /// textSource maps resource keys such as Menu_Dashboard to display titles. Item order in
        /// the list is the order of the Add calls below.
        /// </summary>
        public void SetMenuItems(Infra.IndexerProvider<string, string> textSource)
        {
            // A null list means there is nothing to fill yet, so no menu is built.
            if (SharedMenuItems == null)
            {
                return;
            }

            var loginService = Mvx.IoCProvider.Resolve<ILoginService>();

            var bizModelRepository = Mvx.IoCProvider.Resolve<IBizModelRepository>();

            var analyticBizModelProvider = Mvx.IoCProvider.Resolve<IBizModelAnalyticService>();

            // The selected item is captured before Clear so that its view model type can be
            // reselected after the rebuild.
            var vmTypeSelected = SharedMenuItems?.FirstOrDefault(i => i.IsSelected);

            // Clearing in place keeps the same collection instance that is already assigned to
            // SharedMenuItems.
            SharedMenuItems.Clear();
            var color = "#178B82";

            // A missing biz-model repository is treated as suspended, which changes how the
            // Reports entry is shown.
            var isSuspendMode = bizModelRepository == null || bizModelRepository.IsSuspendMode;

            if (bizModelRepository != null)
            {
                var contactUsUrl = loginService?.LoginData?.ContactUsUrl;

                // Contact Us is added first, and only when the login data carries a URL. Its
                // placeholders are expanded by FillUrlParameters with origin ContactUs.
                if (!string.IsNullOrEmpty(contactUsUrl))
                {
                    SharedMenuItems.Add(new MenuItemModel
                    {
                        Title = textSource["Menu_ContactUs"],
                        ViewModelType = ViewModelType.WebPageViewModel,
                        IconName = "contact_us",
                        Color = "#1999D6",
                        Parameters = bizModelRepository.FillUrlParameters(loginService.LoginData.ContactUsUrl, "ContactUs"),
                        NavigationAction = () =>
                        {
                            // Runs when the item is navigated to, not when the menu is built.
                            analyticBizModelProvider.TrackView("contact_us", bizModelRepository.IsFinishingPackage);
                        }
                    });
                }
            }

            SharedMenuItems.Add(new MenuItemModel
            {
                Title = textSource["Menu_Dashboard"],
                ViewModelType = ViewModelType.DashboardViewModel,
                IconName = "dashboard",
                Color = color
            });

            //Milking menu
            if (loginService?.LoginData != null && loginService.LoginData.IsTerminalModeEnabled)
            {
                SharedMenuItems.Add(new MenuItemModel
                {
                    Title = textSource["Menu_Milking"],
                    ViewModelType = ViewModelType.SecondaryMenuViewModel,
                    IconName = "milking",
                    Color = color
                });
            }

            // Reports stays in the list while suspended, but takes the suspend color and is
            // flagged IsSuspend.
            SharedMenuItems.Add(new MenuItemModel
            {
                Title = textSource["Menu_Reports"],
                ViewModelType = ViewModelType.ReportsBrowserViewModel,
                IconName = "reports",
                Color = GetColorIfSuspend(color, isSuspendMode),
                IsSuspend = isSuspendMode
            });

            SharedMenuItems.Add(new MenuItemModel
            {
                Title = textSource["Menu_AnimalList"],
                ViewModelType = ViewModelType.AnimalListViewModel,
                IconName = "cow",
                Color = color
            });

            SharedMenuItems.Add(new MenuItemModel
            {
                Title = textSource["Menu_GroupList"],
                ViewModelType = ViewModelType.GroupListViewModel,
                IconName = "group",
                Color = color
            });

            //Sorting gate menu
            if (loginService?.LoginData != null && loginService.LoginData.IsSortingEnabled)
            {
                SharedMenuItems.Add(new MenuItemModel
                {
                    Title = textSource["Menu_SortingReport"],
                    ViewModelType = ViewModelType.SortingReportViewModel,
                    IconName = "sorting",
                    Color = color
                });

                SharedMenuItems.Add(new MenuItemModel
                {
                    Title = textSource["Menu_SortingScheduler"],
                    ViewModelType = ViewModelType.SortingSchedulerViewModel,
                    IconName = "sorting",
                    Color = color
                });
            }

            //Led operation menu
            if (loginService?.LoginData != null && loginService.LoginData.IsLedOperationEnabled)
            {
                SharedMenuItems.Add(new MenuItemModel
                {
                    Title = textSource["Menu_LedReport"],
                    ViewModelType = ViewModelType.LedLightningReportViewModel,
                    IconName = "led_lightning",
                    Color = color
                });
            }


            //Wand menu
            if (loginService?.LoginData != null && Mvx.IoCProvider.Resolve<IWandService>().IsWandAvailable && !loginService.IsViewOnlyUser)
            {
                // Wand and Working List appear only when a wand is available and the user is not
                // view-only. IWandService is resolved only when login data exists, because &&
                // short-circuits.
                SharedMenuItems.Add(new MenuItemModel
                {
                    Title = textSource["Menu_Wand"],
                    ViewModelType = ViewModelType.WandResultReportViewModel,
                    IconName = "wand",
                    Color = color
                });

                SharedMenuItems.Add(new MenuItemModel
                {
                    Title = textSource["Menu_WorkingList"],
                    ViewModelType = ViewModelType.MainWorkingListViewModel,
                    IconName = "working_list",
                    Color = color
                });
            }

            SharedMenuItems.Add(new MenuItemModel
            {
                Title = textSource["Menu_Settings"],
                ViewModelType = ViewModelType.MainSettingsViewModel,
                IconName = "settings",
                Color = color
            });

            SharedMenuItems.Add(new MenuItemModel
            {
                Title = textSource["Menu_About"],
                ViewModelType = ViewModelType.AboutViewModel,
                IconName = "about",
                Color = color
            });

            SharedMenuItems.Add(new MenuItemModel
            {
                Title = textSource["Menu_LogOut"],
                ViewModelType = ViewModelType.LoginViewModel,
                IconName = "logout",
                Color = color
            });

            if (AppConsts.IsDevMode())
            {
                // Controlled by the app's dev-mode switch, which is separate from the login
                // environment checked below.
                SharedMenuItems.Add(new MenuItemModel
                {
                    Title = textSource["Menu_Resources"],
                    ViewModelType = ViewModelType.ResourcesViewModel,
                    IconName = "menu",
                    Color = color
                });
            }

            if (loginService?.LoginData != null && loginService.AppEnvironment == EnvironmentMode.Dev)
            {
                // These two entries need both login data and the Dev environment reported by the
                // login service.
                SharedMenuItems.Add(new MenuItemModel
                {
                    Title = "Analytics Presenter",
                    ViewModelType = ViewModelType.AnalyticPresenterViewModel,
                    IconName = "menu",
                    Color = color
                });
                SharedMenuItems.Add(new MenuItemModel
                {
                    Title = "Psuedo Localization",
                    ViewModelType = ViewModelType.PsuedoLocalizationViewModel,
                    IconName = "comment",
                    Color = color
                });
            }

            if (SharedMenuItems.Any())
            {
                // Every item was newly created in this rebuild, and this call sets IsLastItem only
                // on the final one.
                SharedMenuItems[SharedMenuItems.Count - 1].IsLastItem = true;

                // Matches by view model type. If nothing was selected before, or the selected type
                // was dropped from this menu (for example Sorting turned off), no item ends up
                // selected.
                var selectedVm = SharedMenuItems.FirstOrDefault(i => i.ViewModelType == vmTypeSelected?.ViewModelType);
                if (selectedVm != null)
                {
                    selectedVm.IsSelected = true;
                }
            }

        }

        /// <summary>
        /// Returns the fixed suspend color when isSuspend is true and otherwise returns color
        /// unchanged.
        /// </summary>
        string GetColorIfSuspend(string color, bool isSuspend)
        {
            if (isSuspend)
            {
                return "#999FA1A1";
            }

            return color;
        }

        #endregion
    }
}
