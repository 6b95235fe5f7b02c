/*
 * Shared base for entity card fragments. It inflates the layout named by ResId, finds the
 * placeholder, toolbar, pager and tab bar, and fills the non-swipeable pager from
 * ViewPagerAdapter, so subclasses switch pages only from code. Setting Orientation lays the card
 * out again. Portrait shows the tab bar and margins. Landscape removes them and, unless the card
 * came from a presenter, hides the toolbar and action bar and locks the drawer. Subclasses must
 * call base.OnCreateView before reading the view properties, since that call assigns them.
 */
using System;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.ViewModels.Cards;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.CustomControls.Pager;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace Seldetro.Droid.Views.Frags.Cards
{
    public abstract class BaseEntityCardView<T> : BaseFragmentView<T> where T : MvxViewModel, IBaseEntityCardViewModel
    {
        /// <summary>
        /// Layout resource inflated by OnCreateView; each concrete card names its own.
        /// </summary>
        public abstract int ResId {get;}
        protected ViewPagerAdapter ViewPagerAdapter { get; private set; }
        protected View RootView { get; private set; }
        protected ViewGroup PlaceholderImg { get; private set; }
        protected ViewGroup CardToolbar { get; private set; }
        protected NonSwipeableViewPager ViewPager { get; private set; }
        protected ViewGroup TabsLayout { get; private set; }
        
        private CoreOrientation _orientation;

        public CoreOrientation Orientation
        {
            get => _orientation;
            set
            {
                // There is no equality check, so every set re-runs the layout changes, even for
                // the same value.
                _orientation = value;
                OnOrientationChanged();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            HasOptionsMenu = true;
            // A card made on its chart after its view model loaded it (its load can end before the
            // view is made, and a card shown again from the back stack makes its view again): making
            // the chart pages clears the chart's view model (ViewCreated), so once they exist it loads
            // again, unless the card reloads it itself on coming back from a sub-page
            // (NavigatedToSubPage).
            var tabs = ViewModel as ITabsContainer<CardTabs>;
            // This is read before the pages exist, because SetAdapter below creates the chart page
            // that clears this state.
            var loadedChart = ViewModel.EntityName != null && tabs?.SelectedTab == CardTabs.Chart
                ? tabs.Tabs[CardTabs.Chart] as BaseChartViewModel : null;
            
            RootView = this.BindingInflate(ResId, null);
            PlaceholderImg = RootView.FindViewById<ViewGroup>(Resource.Id.placeholderImg);
            CardToolbar = RootView.FindViewById<ViewGroup>(Resource.Id.card_toolbar);
            ViewPager = RootView.FindViewById<NonSwipeableViewPager>(Resource.Id.view_pager);
            TabsLayout = RootView.FindViewById<ViewGroup>(Resource.Id.bottom_tab_control);
            
            SetAdapter();
            SetBackgroundImage();
            // Comparing with false skips both a null chart (nothing loaded on the chart tab) and a
            // chart coming back from a sub-page. Posting runs the refresh after this method
            // returns and the new pages are in place.
            if (loadedChart?.NavigatedToSubPage == false)
                RootView.Post(() => loadedChart.RefreshChartData().SafeFireAndForget());
            
            return RootView;
        }
        
        
        /// <summary>
        /// A selected tab gets the app's selected color with a white icon tint; any other tab gets
        /// the unselected color with a black tint.
        /// </summary>
        protected void SetTabStyle(AppCompatImageButton tab, bool isSelected)
        {
            if (isSelected)
            {
                Android.Graphics.Color selectedTabColor = AppThemeUtil.GetAppColor("#006F64");

                tab.SetBackgroundColor(selectedTabColor);
                tab.SetColorFilter(Android.Graphics.Color.White);
            }
            else
            {
                Android.Graphics.Color nonSelectedTabColor = AppThemeUtil.GetAppColor("#EBEAEB");

                tab.SetBackgroundColor(nonSelectedTabColor);
                tab.SetColorFilter(Android.Graphics.Color.Black);
            } 
        }

        internal void SetTabsVisibility(bool isVisibility)
        {
            // Gone rather than Invisible, so the bar takes no space while hidden.
            TabsLayout.Visibility = isVisibility ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SetAdapter()
        {
            // Swiping is off, so pages change only through SetCurrentItem.
            ViewPager.PagingEnabled = false;
            ViewPagerAdapter = new ViewPagerAdapter(ChildFragmentManager, ViewModel);
            // A limit equal to the page count keeps every page alive, so changing tabs does not
            // rebuild page fragments. Math.Max keeps the limit from going negative.
            ViewPager.OffscreenPageLimit = Math.Max(ViewPagerAdapter.Count, 0);
            ViewPager.Adapter = ViewPagerAdapter;
            ViewPager.SetCurrentItem(0, false);
        }

        private void SetBackgroundImage()
        {
            // Cards shown through a presenter get no toolbar, placeholder background or gradient.
            if (ViewModel.FromPresenter)
            {
                CardToolbar.Visibility = ViewStates.Gone;
                return;
            }
            PlaceholderImg.SetBackgroundResource(Resource.Drawable.placholder);
            AppThemeUtil.AddGradientBackGround(RootView);
        }
        private void OnOrientationChanged()
        {
            // Any open search is closed before the layout changes.
            if (ParentActivity.IsSearchOpen)
            {
                ParentActivity.CloseSearchBar();
            }
            
            SetTabsVisibility(Orientation == CoreOrientation.Portrait);

            switch (Orientation)
            {
                case CoreOrientation.Portrait:
                    AppThemeUtil.SetMargin(PlaceholderImg, 8, null, 8);
                    AppThemeUtil.SetMargin(ViewPager, 5, null, 5);

                    // Presenter-hosted cards stop after the margins, keeping their hidden toolbar
                    // and leaving the action bar and drawer alone.
                    if (ViewModel.FromPresenter)
                        return;
                    
                    if (CardToolbar != null)
                        CardToolbar.Visibility = ViewStates.Visible;
                    ParentActivity.SupportActionBar.Show();
                    ParentActivity.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
                    break;
                case CoreOrientation.Landscape:
                    AppThemeUtil.SetMargin(PlaceholderImg, 0, null, 0);
                    AppThemeUtil.SetMargin(ViewPager, 0, null, 0);

                    if (ViewModel.FromPresenter)
                        return;
                    
                    if (CardToolbar != null)
                        CardToolbar.Visibility = ViewStates.Gone;
                    // Landscape gives the card the full screen: the action bar is hidden and the
                    // drawer is locked closed, so it can't be opened.
                    ParentActivity.SupportActionBar.Hide();
                    ParentActivity.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
                    break;
            }
        }
        
    }
}
