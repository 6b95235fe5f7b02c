/*
 * The main Android activity hosts a side drawer menu, a toolbar with an entity search, and the
 * content fragments of MainViewModel. Back presses run through a chain of handlers that inspect
 * the fragment list; the first handler that consumes the press stops the chain, and otherwise the
 * default behavior runs. The drawer slot swaps between a main menu and a milking menu when the
 * view model raises its navigation events. Search state (_searchType, _searchItems,
 * _selectSearchItemCommand) is chosen when the options menu is built, filled when the search view
 * expands, and read on each query change and suggestion pick. Lifecycle overrides create and tear
 * down the shared dialogs, tell the application context service whether the app is in the
 * foreground, and unhook the handlers wired in OnCreate, OnViewModelSet and OnCreateOptionsMenu.
 */
#nullable enable
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.AddEntity;
using Seldetro.Core.ViewModels.General;
using Seldetro.Core.ViewModels.Menus;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.CustomControls.Dialogs;
using Seldetro.Droid.Listener;
using Seldetro.Droid.Utiles;
using Mindscape.Raygun4Net;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.ViewModels;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Responses;
using MvvmCross.Base;
using Seldetro.Core.Attributes;
using Seldetro.Droid.Views.Frags.Menus;
using Seldetro.Droid.Views.Frags.Terminal.MilkingPoint;
using Seldetro.Droid.Views.Frags.AddEntity.AddMilkingPointPair;
using Seldetro.Core.Models.Enums;
using Seldetro.Droid.Views.Frags.Terminal.AllMilkingPoints;
using Seldetro.Droid.Views.Frags.AddEntity.AddCow;
using Seldetro.Droid.Views.Frags.General;

namespace Seldetro.Droid.Views
{
    /// <summary>
    /// SingleInstance keeps one instance of this activity in its own task, and the declared screen
    /// size and orientation changes reach OnConfigurationChanged instead of recreating the
    /// activity.
    /// </summary>
    [Activity(LaunchMode = LaunchMode.SingleInstance, NoHistory = false, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainView : MvxAppCompatActivity<MainViewModel>, Android.Support.V4.App.FragmentManager.IOnBackStackChangedListener
    {
        /// <summary>
        /// Set in OnCreate; the open, close and toggle methods check it for null so calls before
        /// OnCreate do nothing.
        /// </summary>
        private DrawerLayout _drawerLayout;
        /// <summary>
        /// Its DrawerIndicatorEnabled flag is flipped by SyncActionBarArrowState: a drawer icon at
        /// the root of the back stack, a back arrow otherwise.
        /// </summary>
        private MvxActionBarDrawerToggle _drawerToggle;

        /// <summary>
        /// The drawer child that holds the menu fragment, passed to every open, close and is-open
        /// check.
        /// </summary>
        private FrameLayout _leftList;
        /// <summary>
        /// Toolbar background while the search view is expanded; _toolBarColorDrawable restores the
        /// normal color on collapse.
        /// </summary>
        private ColorDrawable _searchColorDrawable;
        private IMenuItem _searchMenuItem;
        private IMenuItem _quickSortMenuItem;

        private Android.Support.V7.Widget.SearchView _searchView;
        private AutoCompleteTextView _searchAutoCompleteTextView;
        private Android.Support.V7.Widget.Toolbar _toolbar;
        private ColorDrawable _toolBarColorDrawable;
        /// <summary>
        /// Captured once in OnCreate because opening the search sets the inset to zero, and closing
        /// must put the original value back.
        /// </summary>
        private int _toolBarContentInsetStartWithNavigation;
        private ToolBarSearchAdapter _toolBarSearchAdapter;
        /// <summary>
        /// Written only by PrepareSearchView; CloseSearchBar reads it to skip collapsing a search
        /// that is not open.
        /// </summary>
        public bool IsSearchOpen;

        /// <summary>
        /// Candidate entities filtered on every query change. In Regular mode they are fetched on
        /// open and reset on close; in Terminal mode they are the milking point list of the current
        /// fragment's view model.
        /// </summary>
        private List<SearchEntity> _searchItems;
        private SearchType _searchType;
        /// <summary>
        /// Only used in Terminal mode, where a picked suggestion goes to the fragment's command
        /// instead of the activity's view model.
        /// </summary>
        private ICommand _selectSearchItemCommand;


        public void CloseSideBarMenu()
        {
            if (_drawerLayout != null && _drawerLayout.IsDrawerOpen(_leftList))
                _drawerLayout.CloseDrawer(_leftList);
        }

        public void OpenSideBarMenu()
        {
            if (_drawerLayout != null && !_drawerLayout.IsDrawerOpen(_leftList))
                _drawerLayout.OpenDrawer(_leftList);
        }

        public void ToggleSideBarMenu()
        {
            if (_drawerLayout == null)
                return;

            if (_drawerLayout.IsDrawerOpen(_leftList))
                _drawerLayout.CloseDrawer(_leftList);
            else
                _drawerLayout.OpenDrawer(_leftList);
        }

        /// <summary>
        /// Runs on every back stack change because OnCreate registers the activity as listener.
        /// After resyncing the toolbar arrow, an empty or all-null fragment list leads to the
        /// dashboard so the screen is not left blank.
        /// </summary>
        public void OnBackStackChanged()
        {
            SyncActionBarArrowState();
            if (NeedNavigation())
                AppServices.GetIocDependcy<INavigationService>().NavigateToView(ViewModelType.DashboardViewModel);
        }

        /// <summary>
        /// Raised from OnNewIntent with the raw intent, before the push payload is read.
        /// </summary>
        private event Action<Intent> _tagRead;
        public event Action<Intent> TagRead
        {
            add => _tagRead += value;
            remove => _tagRead -= value;
        }

        /// <summary>
        /// Null list gives false; an empty list or one holding only nulls (for example [null,
        /// null]) gives true; any live fragment gives false.
        /// </summary>
        private bool NeedNavigation()
        {
            if (SupportFragmentManager.Fragments == null)
                return false;

            if (SupportFragmentManager.Fragments.Count == 0)
                return true;

            if (SupportFragmentManager.Fragments.All(f => f == null))
                return true;

            return false;
        }

        /// <summary>
        /// Raised at the end of PrepareSearchView with the new open state, after any entity fetch
        /// has finished.
        /// </summary>
        private event Action<bool> _searchOpen;

        public event Action<bool> SearchOpen
        {
            add => _searchOpen += value;
            remove => _searchOpen -= value;
        }

        /// <summary>
        /// The handler chain runs only with two or more fragments. A menu fragment at index 0 is
        /// the drawer content, so the screen's fragment is then at index 1; for example [MenuView,
        /// DashboardView] gives index 1.
        /// </summary>
        public override void OnBackPressed()
        {
            if (SupportFragmentManager.Fragments?.Count >= 2)
            {
                var currentFragmentIndex = (SupportFragmentManager.Fragments[0] is MenuView ||
                                           SupportFragmentManager.Fragments[0] is MilkingMenuView)
                    ? 1
                    : 0;
                var currentFragment = SupportFragmentManager.Fragments[currentFragmentIndex] as MvxFragment;

                var viewModelType = currentFragment?.ViewModel?.GetType();
                // With no view model the press is dropped entirely and base.OnBackPressed is not
                // called.
                if (viewModelType == null)
                    return;

                // The view model class is mapped through its VersioningAttribute to a
                // ViewModelType; without the attribute this is null and the type-based handlers do
                // not match.
                var currentFragmentVersioningType = (viewModelType
                    .GetCustomAttribute(typeof(VersioningAttribute)) as VersioningAttribute)
                    ?.ViewModelType;

                // Order matters: the first handler that returns true consumes the press and the
                // later ones never run.
                if (CheckAndHandleIfBackButtonPressedOnMainMenu())
                    return;

                if (CheckAndHandleIfBackButtonPressedOnDashboard(currentFragmentVersioningType))
                    return;

                if (CheckAndHandleIfBackButtonPressedOnWebPage(currentFragment))
                    return;

                if (CheckAndHandleIfBackButtonPressedOnMenuItem(currentFragmentVersioningType))
                    return;

                if (CheckAndHandleIfBackButtonPressedOnMilkingMenu(currentFragment))
                    return;

                if (CheckAndHandleIfBackButtonPressedOnAddCowStageTwo(currentFragment))
                    return;
            }

            // Reached with fewer than two fragments or when no handler consumed the press.
            base.OnBackPressed();
        }

        /// <summary>
        /// Checks the last fragment in the list. A milking menu runs its back command and a main
        /// menu runs its close-sidebar command; both return true even when the cast or the command
        /// is null, so the press is still consumed.
        /// </summary>
        private bool CheckAndHandleIfBackButtonPressedOnMainMenu()
        {
            var currentFragment = SupportFragmentManager.Fragments.LastOrDefault();
            switch (currentFragment)
            {
                case MilkingMenuView milkingMenuView:
                    var milkingViewModel = milkingMenuView.ViewModel as SecondaryMenuViewModel;
                    milkingViewModel?.NavigateBackCommand?.Execute(null);
                    return true;
                case MenuView menuView:
                    var viewModel = menuView.ViewModel as MenuViewModel;
                    viewModel?.CloseSideBarCommand?.Execute();
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// MoveTaskToBack(true) sends the whole task to the background instead of finishing the
        /// activity, so leaving the dashboard keeps the app alive.
        /// </summary>
        private bool CheckAndHandleIfBackButtonPressedOnDashboard(ViewModelType? currentFragmentVersioningType)
        {
            if (currentFragmentVersioningType == ViewModelType.DashboardViewModel)
            {
                MoveTaskToBack(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any screen that has a sidebar entry goes back to the dashboard entry. The dashboard
        /// itself has already been consumed by the earlier handler; if no dashboard entry exists,
        /// the command receives null.
        /// </summary>
        private bool CheckAndHandleIfBackButtonPressedOnMenuItem(ViewModelType? currentFragmentVersioningType)
        {
            if (ViewModel?.MenuItems?.Any(item => item.ViewModelType == currentFragmentVersioningType) == true)
            {
                var menuItem = ViewModel.MenuItems.FirstOrDefault(item => item.ViewModelType == ViewModelType.DashboardViewModel);
                ViewModel.SelectMenuItemCommand?.Execute(menuItem);
                return true;
            }
            return false;
        }

        /// <summary>
        /// While the milking menu fills the drawer slot, this handler consumes every press: pair
        /// entry closes with false, a milking point closes, and any other screen selects the
        /// dashboard. The add-cow handler after it therefore only runs outside this state.
        /// </summary>
        private bool CheckAndHandleIfBackButtonPressedOnMilkingMenu(IMvxDataConsumer? currentFragment)
        {
            if (SupportFragmentManager.Fragments[0] is MilkingMenuView &&
                ViewModel?.MenuItems != null)
            {
                switch (currentFragment)
                {
                    case AddMilkingPointPairView addMilkingPointView:
                        var vm1 = addMilkingPointView.ViewModel as BaseAddEntityViewModel;
                        vm1?.CloseCommand?.Execute(false);
                        return true;
                    case MilkingPointView menuView:
                        menuView.ViewModel.CloseCommand?.Execute();
                        return true;
                    default:
                        SelectDashboardMenuItem();
                        return true;
                }
            }
            return false;
        }

        private bool CheckAndHandleIfBackButtonPressedOnAddCowStageTwo(IMvxDataConsumer? currentFragment)
        {
            // In stage 2 of the add-cow wizard, back runs NextCommand instead of leaving the
            // screen.
            if (currentFragment is AddCowView addCowView && addCowView.ViewModel.SelectedStage == WizardStage.Stage2)
            {
                addCowView.ViewModel.NextCommand?.Execute();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes the web page's view model through that view model's own navigation service, then
        /// returns the sidebar selection to the dashboard.
        /// </summary>
        private bool CheckAndHandleIfBackButtonPressedOnWebPage(IMvxDataConsumer? currentFragment)
        {
            if (!(currentFragment is WebPageView webView))
                return false;

            var viewModel = webView.ViewModel;
            viewModel.AppServices.NavigationService.CloseViewModel(viewModel);
            SelectDashboardMenuItem();
            return true;
        }

        /// <summary>
        /// Executes the select command with the dashboard entry, or with null when MenuItems has no
        /// such entry.
        /// </summary>
        private void SelectDashboardMenuItem()
        {
            var menuItem = ViewModel.MenuItems.FirstOrDefault(item => item.ViewModelType == ViewModelType.DashboardViewModel);
            ViewModel.SelectMenuItemCommand?.Execute(menuItem);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The dialogs and the current-activity plugin are set up before base.OnCreate; the
            // toolbar, drawer and menu wiring must come after SetContentView because they look up
            // views in that layout.
            _searchItems = new List<SearchEntity>();
            CustomProgressDialog.Instance.CreateDialog(this);
            NetworkErrorDialog.Instance.CreateDialog(this);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            base.OnCreate(savedInstanceState);

            // Unhandled exceptions and unobserved task exceptions are both sent to Raygun in the
            // background.
            AppDomain.CurrentDomain.UnhandledException += (o, e) => RaygunClient.Current.SendInBackground(e.ExceptionObject as Exception);
            TaskScheduler.UnobservedTaskException += (o, e) => RaygunClient.Current.SendInBackground(e.Exception);
            // A VmPolicy built with no detections sets no VM checks or penalties.
            StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().Build());
            AppThemeUtil.SetStatusBarColor(this, "#59595C");

            // Set our view from the "main" layout resource
            SetContentView(Seldetro.Droid.Resource.Layout.activity_main);

            _toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);

            // Removed again in OnDestroy.
            SupportFragmentManager.AddOnBackStackChangedListener(this);

            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);

            // The toggle ties the drawer to the toolbar's home button; SyncState after enabling
            // home-as-up makes the icon match the drawer's current state.
            _drawerToggle = new MvxActionBarDrawerToggle(this, _drawerLayout, 0, 0);
            _drawerLayout.AddDrawerListener(_drawerToggle);

            SupportActionBar.SetDisplayShowHomeEnabled(true);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            _drawerToggle.SyncState();

            _leftList = FindViewById<FrameLayout>(Resource.Id.fragment_container_menu);

            // The drawer starts with the main menu; the view model's events later replace it.
            SetMainMenu();

            _searchColorDrawable = new ColorDrawable(new Color(ContextCompat.GetColor(this, Seldetro.Droid.Resource.Color.searchColor)));
            _toolBarColorDrawable = new ColorDrawable(new Color(ContextCompat.GetColor(this, Seldetro.Droid.Resource.Color.toolbarColor)));
            // Read from the inflated toolbar so PrepareSearchView can restore it after search
            // closes.
            _toolBarContentInsetStartWithNavigation = _toolbar.ContentInsetStartWithNavigation;
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // These view model events swap the drawer menu; both are unsubscribed in OnDestroy.
            ViewModel.OnNavigatedToMilkingMenu += SetMilkingMenu;
            ViewModel.OnNavigatedToMainMenu += SetMainMenu;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Recreated on each resume and destroyed in OnPause, so the dialogs are bound to this
            // activity only while it is in the foreground.
            CustomProgressDialog.Instance.CreateDialog(this);
            NetworkErrorDialog.Instance.CreateDialog(this);
        }

        protected override void OnStart()
        {
            IApplicationContextService applicationContextService = Mvx.IoCProvider.Resolve<IApplicationContextService>();
            // The service starts listening and is marked foreground before base.OnStart; OnStop
            // reverses both.
            applicationContextService.StartListening();
            applicationContextService.IsOnBackground = false;
            base.OnStart();
        }

        protected override void OnStop()
        {
            IApplicationContextService applicationContextService = Mvx.IoCProvider.Resolve<IApplicationContextService>();

            applicationContextService.StopListening();
            applicationContextService.IsOnBackground = true;
            base.OnStop();
        }

        protected override void OnPause()
        {
            CustomProgressDialog.Instance.DestroyView(GetType());
            NetworkErrorDialog.Instance.DestroyView();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            // Mirrors the wiring in InitToolBarSearchView, OnViewModelSet and OnCreate so the view
            // model and fragment manager hold no handlers of a destroyed activity.
            _searchMenuItem?.SetOnActionExpandListener(null);
            _searchView.QueryTextChange -= _searchView_QueryTextChange;
            _searchAutoCompleteTextView.EditorAction -= OnSearchEditorAction;
            ViewModel.OnNavigatedToMilkingMenu -= SetMilkingMenu;
            ViewModel.OnNavigatedToMainMenu -= SetMainMenu;
            SupportFragmentManager.RemoveOnBackStackChangedListener(this);

            CustomProgressDialog.Instance.DestroyView(GetType());
            NetworkErrorDialog.Instance.DestroyView();
            base.OnDestroy();
        }

        public override void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
            // Any trim level forces a full blocking collection of all generations before the base
            // call.
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            base.OnTrimMemory(level);
        }

        public override void StartActivity(Intent intent)
        {
            // Only intents whose component's short class name contains "StartView" get NoAnimation
            // and NewTask; all other intents pass through unchanged.
            if (intent.Component != null && intent.Component.ShortClassName.Contains("StartView"))
            {
                intent.AddFlags(ActivityFlags.NoAnimation);
                intent.AddFlags(ActivityFlags.NewTask);
            }
            base.StartActivity(intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            // The payload is stored before NavigateFromPushCommand runs, and the command runs for
            // every new intent; without the extra, CurrentPushModel keeps its previous value.
            _tagRead?.Invoke(intent);
            SetPushModel(intent);
            ViewModel.NavigateFromPushCommand.Execute(null);
            base.OnNewIntent(intent);
        }


        private void SetPushModel(Intent intent)
        {
            // The "PushNotificationModel" extra holds JSON; a missing or empty extra leaves the
            // repository untouched.
            var json = intent.GetStringExtra("PushNotificationModel");
            if (!string.IsNullOrEmpty(json))
            {
                var pushModel = JsonHelper.DeSerializerResponse<PushNotificationModel>(json);
                Mvx.IoCProvider.Resolve<IAppRepository>().CurrentPushModel = pushModel;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // With the drawer icon showing, the toggle opens or closes the drawer; otherwise
                // one back stack entry is popped at once. Home is consumed even when nothing is
                // popped.
                case Android.Resource.Id.Home:
                    if (_drawerToggle.DrawerIndicatorEnabled &&
                            _drawerToggle.OnOptionsItemSelected(item))
                    {
                        return true;
                    }
                    if (SupportFragmentManager.BackStackEntryCount > 0)
                    {
                        SupportFragmentManager.PopBackStackImmediate();
                        return true;
                    }
                    return true;

                // Consumed without action: search behavior comes from its action-view listener and
                // quick sort from its click listener.
                case Resource.Id.action_search:
                    return true;

                case Resource.Id.action_quick_sort:
                    return true;

                case 2131165598:
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Called by SearchMenuActionListener with true on expand and false on collapse. Being
        /// async void, the toolbar restyling and the SearchOpen event on open run only after the
        /// entity fetch completes. If the fetch has no data, the list stays as it was (empty after
        /// a close).
        /// </summary>
        private async void PrepareSearchView(bool isSearchOpen)
        {
            IsSearchOpen = isSearchOpen;
            if (IsSearchOpen)
            {
                Mvx.IoCProvider.Resolve<IAnalyticService>().TrackEvent("search", "");

                // Terminal mode keeps the list set by SetupSearchType and skips the fetch.
                if (_searchType == SearchType.Regular)
                {
                    var res = await Mvx.IoCProvider.Resolve<IDataService>().GetSearchEntities();
                    if (res.HasData)
                        _searchItems = res.Data.Result;
                }

                // A zero inset lets the search field start right after the navigation icon.
                _toolbar.ContentInsetStartWithNavigation = 0;
                SupportActionBar.SetBackgroundDrawable(_searchColorDrawable);
            }
            else
            {
                // On close, the entity item list and the adapter source are emptied so that stale
                // suggestions do not show on the next open.
                if (_searchType == SearchType.Regular)
                    _searchItems = new List<SearchEntity>();
                // Terminal mode keeps its list on close, but the adapter is cleared in both modes.
                _toolBarSearchAdapter.ClearItemSource();
                _toolbar.ContentInsetStartWithNavigation = _toolBarContentInsetStartWithNavigation;
                SupportActionBar.SetBackgroundDrawable(_toolBarColorDrawable);
            }
            _searchOpen?.Invoke(IsSearchOpen);
        }

        private void SetMainMenu()
        {
            // The view model is created here rather than through navigation, so Start is called by
            // hand. Replace drops whichever menu held the drawer slot.
            var menuView = new MenuView { ViewModel = new Core.ViewModels.Menus.MenuViewModel() };
            menuView.ViewModel.Start();
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.fragment_container_menu, menuView).Commit();
        }

        private void SetMilkingMenu()
        {
            var menuView = new MilkingMenuView { ViewModel = new MilkingMenuViewModel() };
            menuView.ViewModel.Start();
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.fragment_container_menu, menuView).Commit();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Checks by Left gravity, not by _leftList, and saves "Opened" or "Closed" under
            // "DrawerState".
            if (_drawerLayout.IsDrawerOpen((int)GravityFlags.Left))
            {
                outState.PutString("DrawerState", "Opened");
            }
            else
            {
                outState.PutString("DrawerState", "Closed");
            }

            base.OnSaveInstanceState(outState);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            // Synced again after state restore so the icon matches a drawer that was reopened.
            _drawerToggle.SyncState();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Needed because the manifest attribute routes orientation and size changes here
            // instead of recreating the activity.
            _drawerToggle.OnConfigurationChanged(newConfig);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Inflation must come first because both init methods look up items in the inflated
            // menu; returning true shows the menu.
            MenuInflater.Inflate(Seldetro.Droid.Resource.Menu.menu_main, menu);
            InitToolBarSearchView(menu);
            InitToolBarMoreOptionsView(menu);
            return true;
        }

        private void InitToolBarSearchView(IMenu menu)
        {
            var searchMenuItem = menu.FindItem(Seldetro.Droid.Resource.Id.action_search);
            _searchView = (Android.Support.V7.Widget.SearchView)searchMenuItem.ActionView;
            // Overwritten later in this method by the mode-dependent hint.
            _searchView.QueryHint = ViewModel.TextSource["CowNumber"];

            // Tints the third AppCompatImageView inside the SearchView; this depends on the child
            // order, and fewer than three images throws.
            var icons = _searchView.FindAllChildernByType<AppCompatImageView>().ToList();
            ((ImageView)icons[2]).SetColorFilter(Color.Black);
            // Negative start padding of 50dp pulls the view left; at a density of 2.0 that is
            // -100px. Bottom padding is -4dp from KitkatWatch on, 4dp below it.
            var closeSearch = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, -50, Resources.DisplayMetrics);
            var padding = Build.VERSION.SdkInt >= BuildVersionCodes.KitkatWatch ? -4 : 4;
            var paddingValue = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, padding, Resources.DisplayMetrics);
            _searchView.SetPadding(closeSearch, 0, 0, paddingValue);

            _searchView.InputType = (int)InputTypes.ClassNumber;

            // Must run before the hint is chosen and before the adapter is used, since both depend
            // on the search type.
            SetupSearchType();

            _searchAutoCompleteTextView = _searchView.FindViewById<AutoCompleteTextView>(Resource.Id.search_src_text);
            if (_searchAutoCompleteTextView != null)
            {
                // Next as the IME action feeds OnSearchEditorAction's keyboard switch; a threshold
                // of 1 shows suggestions from the first character.
                _searchAutoCompleteTextView.ImeOptions = Android.Views.InputMethods.ImeAction.Next;
                _searchAutoCompleteTextView.EditorAction += OnSearchEditorAction;
                _searchAutoCompleteTextView.Threshold = 1;
                var startMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 50, Resources.DisplayMetrics);
                _searchAutoCompleteTextView.SetTextColor(new Color(ContextCompat.GetColor(this, Seldetro.Droid.Resource.Color.delete_color)));
                var sdkMargin = Build.VERSION.SdkInt >= BuildVersionCodes.KitkatWatch ? -6 : 8;
                _searchAutoCompleteTextView.SetPadding(startMargin, sdkMargin, 0, 0);
            }

            _searchMenuItem = menu.FindItem(Seldetro.Droid.Resource.Id.action_search);
            // The listener turns expand and collapse of this item into
            // PrepareSearchView(true/false).
            _searchMenuItem.SetOnActionExpandListener(new SearchMenuActionListener(_searchMenuItem, PrepareSearchView));

            // Starts with a null cursor and an empty list; each query change hands it a new cursor
            // and item list.
            _toolBarSearchAdapter = new ToolBarSearchAdapter(this, Resource.Layout.search_item, null, new List<SearchEntity>(),
                new string[] { "" }, new int[0], (int)CursorAdapterFlags.RegisterContentObserver);

            // Terminal mode shows the milking point hint; otherwise the hint depends on
            // HasFinishingPackage.
            _searchView.QueryHint = _searchType == SearchType.Terminal
                ? TextSourceValueConverter.Instance.GetTranslation("General_SearchHint_MilkingPoint")
                : AppServices.GetIocDependcy<IBizModelRepository>().HasFinishingPackage?
                    TextSourceValueConverter.Instance.GetTranslation("General_SearchHint_WithBranch"):
                   TextSourceValueConverter.Instance.GetTranslation("Genaral_SearchHint");

            _searchView.SuggestionsAdapter = _toolBarSearchAdapter;
            _searchView.SetOnSuggestionListener(new SearchSuggestionListener(OnSearchItemSelected));
            _searchView.QueryTextChange += _searchView_QueryTextChange;
        }


        /// <summary>
        /// The quick sort item is hidden unless the view model allows it; when shown, a click
        /// navigates to QuickSortViewModel.
        /// </summary>
        private void InitToolBarMoreOptionsView(IMenu menu)
        {
            _quickSortMenuItem = menu.FindItem(Seldetro.Droid.Resource.Id.action_quick_sort);

            if (ViewModel.IsQuickSortAvailable)
            {
                _quickSortMenuItem?.SetOnMenuItemClickListener(new QuickSortMenuActionListener(() =>
                {
                    ViewModel.AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel);
                }));
            }
            else
                _quickSortMenuItem?.SetVisible(false);
        }


        /// <summary>
        /// Each Next press flips the keyboard: ClassNumber becomes ClassText and any other value
        /// becomes ClassNumber, so presses alternate number, text, number.
        /// </summary>
        private void OnSearchEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (sender is AutoCompleteTextView textView)
            {
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Next)
                {
                    textView.InputType = textView.InputType == InputTypes.ClassNumber
                                        ? InputTypes.ClassText
                                        : InputTypes.ClassNumber;
                }
            }
        }

        /// <summary>
        /// Filters _searchItems by the new text, using the third-party matcher when the repository
        /// says it is supported. Each match becomes a cursor row (row index, EntityId) under the
        /// columns "_id" and "", refilling one array per row; for example two matches give rows (0,
        /// id1) and (1, id2). ChangeCursor swaps in the new cursor and closes the old one.
        /// </summary>
        private void _searchView_QueryTextChange(object sender, Android.Support.V7.Widget.SearchView.QueryTextChangeEventArgs e)
        {
            var columns = new string[] { "_id", "" };
            var temp = new Java.Lang.Object[] { 0, "default" };

            var cursor = new MatrixCursor(columns);
            List<SearchEntity> resultSearchEntities = Mvx.IoCProvider.Resolve<IBizModelRepository>().IsThirdPartySearchSupported ? SearchHelper.GetRelevantEntitiesForThirdParty(_searchItems, e.NewText) : SearchHelper.GetRelevantEntities(_searchItems, e.NewText);
            for (int i = 0; i < resultSearchEntities.Count; i++)
            {
                temp[0] = i;
                temp[1] = resultSearchEntities[i].EntityId;
                cursor.AddRow(temp);
            }
            _toolBarSearchAdapter.SetSearchTerm(e.NewText);
            // The adapter's item list must match the cursor rows, because OnSearchItemSelected
            // maps a position back through it.
            _toolBarSearchAdapter.SetCurrentItems(resultSearchEntities);
            _toolBarSearchAdapter.ChangeCursor(cursor);
        }

        /// <summary>
        /// Terminal mode runs the fragment's command and leaves the search open. Regular mode runs
        /// SelectedEntityCommand and then collapses the view, which triggers
        /// PrepareSearchView(false) through the expand listener.
        /// </summary>
        private void OnSearchItemSelected(int position)
        {
            var searchEntity = _toolBarSearchAdapter.GetItemFromPosition(position);
            if (_searchType == SearchType.Terminal)
            {
                _selectSearchItemCommand?.Execute(searchEntity);
                return;
            }
            ViewModel.SelectedEntityCommand.Execute(searchEntity);

            _searchMenuItem.CollapseActionView();
        }

        /// <summary>
        /// Decided from the last fragment: an all-milking-points screen gives Terminal mode with
        /// its search list and command; any other fragment, or none, gives Regular. Its fields stay
        /// as they were in Regular mode.
        /// </summary>
        public void SetupSearchType()
        {
            var currentFragment = SupportFragmentManager?.Fragments?.LastOrDefault();

            if (currentFragment is AllMilkingPointsView milkingPointsFragment)
            {
                _searchType = SearchType.Terminal;
                _searchItems = milkingPointsFragment.ViewModel.MilkingPointSearchEntities;
                _selectSearchItemCommand = milkingPointsFragment.ViewModel.SelectMilkingPointFromSearchCommand;
            }
            else
            {
                _searchType = SearchType.Regular;
            }
        }

        public void SetDrawerLockMode(int lockMode)
        {
            _drawerLayout.SetDrawerLockMode(lockMode);
        }

        /// <summary>
        /// Zero entries show the drawer icon and unlock the drawer; one or more show the back arrow
        /// and lock the drawer closed so a swipe cannot open it.
        /// </summary>
        private void SyncActionBarArrowState()
        {
            var backStackEntryCount = SupportFragmentManager.BackStackEntryCount;
            _drawerToggle.DrawerIndicatorEnabled = backStackEntryCount == 0;
            if (backStackEntryCount == 0)
            {
                SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
            }
            else
            {
                _toolbar.SetNavigationIcon(Resource.Drawable.back_title);
                SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
            }
        }

        public void CloseSearchBar()
        {
            // Collapsing fires the expand listener, which calls PrepareSearchView(false) to
            // restore the toolbar.
            if (IsSearchOpen)
                _searchMenuItem.CollapseActionView();
        }

        public void SetContextTitle(string title)
        {
            ViewModel.Title = title;
        }

        /// <summary>
        /// Hiding the bar also locks the drawer closed and showing unlocks it;
        /// HideActionBarWithoutLock leaves the lock mode unchanged.
        /// </summary>
        public void HideActionBar(bool toHide)
        {
            if (toHide)
            {
                SupportActionBar.Hide();
                SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
            }
            else
            {
                SupportActionBar.Show();
                SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
            }
        }

        public void HideActionBarWithoutLock(bool toHide)
        {
            if (toHide)
                SupportActionBar.Hide();
            else
                SupportActionBar.Show();
        }

        /// <summary>
        /// Bridges the Java expand and collapse callbacks to one Action&lt;bool&gt;. Both return
        /// true, so the expand or collapse always proceeds; callbacks for other items run no
        /// action.
        /// </summary>
        private class SearchMenuActionListener : Java.Lang.Object, IMenuItemOnActionExpandListener
        {
            private readonly Action<bool> _menuAction;
            private readonly IMenuItem _searchMenu;

            public SearchMenuActionListener(IMenuItem searchMenu, Action<bool> menuAction)
            {
                _searchMenu = searchMenu;
                _menuAction = menuAction;
            }
            public bool OnMenuItemActionCollapse(IMenuItem item)
            {
                if (item == _searchMenu)
                    _menuAction.Invoke(false);
                return true;
            }

            public bool OnMenuItemActionExpand(IMenuItem item)
            {
                if (item == _searchMenu)
                    _menuAction.Invoke(true);
                return true;
            }
        }
    }
}
