/*
 * Cow card fragment with events, chart and details tabs, shown as pages of the base class pager,
 * plus an overflow menu of setup actions and quick sort that come from the view model.
 * OnCreateView lets the base inflate the layout, finds the tab buttons, subscribes to the
 * activity's search event and binds Title, SelectedTab, Orientation and ViewModelInitialize.
 * Changing SelectedTab moves the pager, restyles the buttons and allows rotation only while the
 * chart is shown. The menu is built once and re-prepared on each show, and selected items go back
 * to view model commands by title. Pausing puts the activity back in portrait unless the chart
 * view model sets IgnoreOrientation.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Binding.BindingContext;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Droid.Helpers;
using Seldetro.Droid.Listener;
using Seldetro.Droid.Utiles;
using Seldetro.Core.Infra.ExtensionMethods;

namespace Seldetro.Droid.Views.Frags.Cards.CowCards
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.contentFrame, true)]
    [Register(nameof(CowCardView))]
    public class CowCardView : BaseEntityCardView<CowCardViewModel>
    {
        private AppCompatImageButton _tabItemEvents, _tabItemDetails, _tabItemGraph;
        private IMenuItem _moreActionsItem;
        private ISubMenu _subMenu;

        /// <summary>
        /// SetSelectedTab uses a tab's index in this list as its pager page (Events 0, Chart 1,
        /// Details 2), so this order must match the adapter's pages.
        /// </summary>
        private readonly List<CardTabs> _tabMapping = new List<CardTabs>
        {
            CardTabs.Events,
            CardTabs.Chart,
            CardTabs.Details
        };


        /// <summary>
        /// The binding sets this from the view model's SelectedTab, and each set re-runs
        /// SetSelectedTab.
        /// </summary>
        public CardTabs SelectedTab
        {
            get => _selectedTab;
            set
            {
                _selectedTab = value;
                SetSelectedTab();
            }
        }

        public override int ResId => Resource.Layout.CowCardLayout;

        private CardTabs _selectedTab;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _tabItemEvents = RootView.FindViewById<AppCompatImageButton>(Resource.Id.tabItemEvents);
            _tabItemGraph = RootView.FindViewById<AppCompatImageButton>(Resource.Id.tabItemGraph);
            _tabItemDetails = RootView.FindViewById<AppCompatImageButton>(Resource.Id.tabItemDetails);
            // Removing before adding leaves a single subscription when the view is created again
            // for the same fragment.
            ParentActivity.SearchOpen -= ParentActivityOnSearchOpen;
            ParentActivity.SearchOpen += ParentActivityOnSearchOpen;

            // Binding comes last because applying it sets SelectedTab, whose handler uses the tab
            // buttons found above and the pager the base created.
            BindViewModel();
            
            return RootView;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.QuickSortMoreActionsMenu, menu);
            
            // Both items start hidden; OnPrepareOptionsMenu decides which one to show.
            menu.FindItem(Resource.Id.moreActions)?.SetVisible(false);
            menu.FindItem(Resource.Id.quickSort)?.SetVisible(false);

            _moreActionsItem = menu.FindItem(Resource.Id.moreActions);
            _subMenu = _moreActionsItem?.SubMenu;
            CheckIfCardHasOptionMenuAndRemoveIfNecessary();

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // There are three cases. With nothing to offer, the overflow is hidden. When quick
            // sort lives only in the menu, it becomes a top-level item and the overflow is hidden.
            // Otherwise the overflow's submenu is rebuilt.
            if (ViewModel.SetupMenus.IsNullOrEmpty() && !ViewModel.IsQuickSortAvailable)
            {
                _moreActionsItem.SetVisible(false);
            }
            else if(ViewModel.QuickSortOptionOnlyAvailableInMenu && ViewModel.IsQuickSortAvailable)
            {

                var quickSortItem = menu.FindItem(Resource.Id.quickSort);
                
                if (quickSortItem != null)
                {
                    quickSortItem.SetVisible(true);
                    quickSortItem.SetOnMenuItemClickListener(new QuickSortMenuActionListener(() =>
                    {
                        ViewModel.ShowQuickSortForAnimalCommand?.ExecuteAsync();
                    }));
                }

                _moreActionsItem.SetVisible(false);
            }
            else
            {
                // The submenu is cleared first because this runs every time the menu is prepared,
                // and the items would otherwise be added again.
                _subMenu.Clear();

                var quickSortTitle = ViewModel.TextSource["QuickSort"];

                // In case that user doesn't have rule to sort, we show quick sort menu item
                if (ViewModel.SetupMenus?.All(x => x.Title != quickSortTitle) != false && ViewModel.IsQuickSortAvailable)
                {
                    // A null SetupMenus gives null, which is != false, so quick sort is added
                    // whenever it is available and no setup menu already uses its title.
                    _subMenu.AddQuickSortOption(Context, quickSortTitle);
                }

                if (ViewModel?.SetupMenus != null)
                foreach (var setupMenu in ViewModel?.SetupMenus)
                {
                    var icon = AppThemeUtil.GetIcon(Context, setupMenu.IconName);

                    // Items are added by title only. OnOptionsItemSelected finds the command again
                    // by this title, so if two setup menus share a title, the first one runs.
                    var item = _subMenu.Add(setupMenu.Title);
                    item?.SetIcon(icon);
                }
            }

            base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// Culled animals get no action menu; this runs when the view model has initialized and when
        /// the menu is created, whichever comes last finds both.
        /// </summary>
        public void CheckIfCardHasOptionMenuAndRemoveIfNecessary()
        {
            if (ViewModel?.EntityInfo != null && ViewModel.EntityInfo.IsCulled)
            {
                _moreActionsItem?.SetVisible(false);
            }
        }
        
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // This means that we opened from `Quick sort` menu
            if (item.ItemId == Resource.Id.quickSort)
            {
                ViewModel.ShowQuickSortForAnimalCommand?.ExecuteAsync();

                return base.OnOptionsItemSelected(item);
            }
            
            // Any other item, including submenu entries, is matched by its string form against the
            // setup menu titles; an item with no match does nothing.
            ViewModel.SetupMenus
                ?.FirstOrDefault(s => s.Title == item.ToString())
                ?.Command?.Execute(null);
            
            return base.OnOptionsItemSelected(item);
        }

        public override void OnResume()
        {
            base.OnResume();
            // When the chart tab is showing, this gives back the free rotation that OnPause took
            // away.
            if (SelectedTab == CardTabs.Chart && ParentActivity.RequestedOrientation != ScreenOrientation.User)
            {
                ParentActivity.RequestedOrientation = ScreenOrientation.User;
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            // When the chart view model sets IgnoreOrientation, the requested and bound
            // orientations are left unchanged.
            if (ViewModel.CardChartVm != null && ViewModel.CardChartVm.IgnoreOrientation)
                return;

            ParentActivity.RequestedOrientation = ScreenOrientation.Portrait;
            // The view model is reset too, so the bound Orientation lays the card out for portrait
            // again.
            ViewModel.Orientation = CoreOrientation.Portrait;
        }

        public override void OnDestroyView()
        {
            // This matches the subscription in OnCreateView, so a destroyed view no longer reacts
            // to search.
            ParentActivity.SearchOpen -= ParentActivityOnSearchOpen;
            
            base.OnDestroyView();
        }

        protected override void ViewModelInitialized()
        {
            base.ViewModelInitialized();
            CheckIfCardHasOptionMenuAndRemoveIfNecessary();
        }

        private void SetSelectedTab()
        {
            // Without a parent activity the method does nothing, not even the pager move.
            if (ParentActivity == null)
                return;

            // For example, Details gives index 2, so the pager jumps to its third page without
            // animation.
            int currentItem = _tabMapping.IndexOf(SelectedTab);

            ViewPager.SetCurrentItem(currentItem, false);

            // A button is hidden when the view model has no tab of that kind.
            _tabItemEvents.Visibility = !ViewModel.Tabs.ContainsKey(CardTabs.Events) ? ViewStates.Gone : ViewStates.Visible;
            _tabItemGraph.Visibility = !ViewModel.Tabs.ContainsKey(CardTabs.Chart) ? ViewStates.Gone : ViewStates.Visible;
            _tabItemDetails.Visibility = !ViewModel.Tabs.ContainsKey(CardTabs.Details) ? ViewStates.Gone : ViewStates.Visible;

            SetTabStyle(_tabItemDetails, SelectedTab == CardTabs.Details);
            SetTabStyle(_tabItemGraph, SelectedTab == CardTabs.Chart);
            SetTabStyle(_tabItemEvents, SelectedTab == CardTabs.Events);

            // Only the chart tab may rotate; every other tab pins the activity to portrait.
            if (SelectedTab == CardTabs.Chart)
                ParentActivity.RequestedOrientation = ScreenOrientation.User; 
            else
                ParentActivity.RequestedOrientation = ScreenOrientation.Portrait;
        }
        private void ParentActivityOnSearchOpen(bool isOpen)
        {
            // Tabs are hidden while search is open and shown again when it closes.
            SetTabsVisibility(!isOpen);
        }
        private void BindViewModel()
        {
            var bindingSet = this.CreateBindingSet<CowCardView, CowCardViewModel>();

            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title);
            bindingSet.Bind(this).For(v => v.SelectedTab).To(vm => vm.SelectedTab);
            bindingSet.Bind(this).For(v => v.Orientation).To(vm => vm.Orientation);
            bindingSet.Bind(this).For(v => v.ViewModelInitialize).To(vm => vm.ViewModelInitialize);

            bindingSet.Apply();
        }

    }
}
