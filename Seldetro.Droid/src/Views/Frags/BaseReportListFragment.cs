/*
 * Hosts a set of report lists as pages of a pager inside a fragment bound to a
 * BaseReportListViewModel subclass. OnCreateView inflates the subclass layout, caches its views
 * and binds Title, Items and CurrentItemIndex. Setting Items builds one child ReportListFragment
 * per entry and a new adapter for the pager and dot indicator. Page changes arrive from the view
 * model, while horizontal swipes on the toolbar layouts call the view model's swipe navigation.
 * OnResume attaches fresh swipe listeners and applies the current orientation, OnPause detaches
 * them and forces portrait, and OnDestroyView unhooks the search event and disposes the listeners.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.Design.Widget;
using Android.Views;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.CustomControls.PageIndicator;
using Seldetro.Droid.CustomControls.Pager;
using Seldetro.Droid.CustomControls.Reports;
using Seldetro.Droid.CustomControls.Swipe;
using Seldetro.Droid.CustomControls.Toolbar;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.Utiles;
using Seldetro.Core.Models.Wrappers;
using Android.Content.Res;
using MvvmCross.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using ImageView = Android.Widget.ImageView;

namespace Seldetro.Droid.Views.Frags
{
    /// <summary>
    /// Subclasses supply the layout through ResId; that layout must contain every view id looked up
    /// in OnCreateView, because later code uses the cached properties directly.
    /// </summary>
    public abstract class BaseReportListFragment<T> : BaseFragmentView<T> where T : BaseReportListViewModel
    {
        /// <summary>
        /// Set just before the swipe navigation is fired and cleared in the finally block, so it
        /// only blocks a swipe handler that re-enters while the other call is still running
        /// synchronously.
        /// </summary>
        private bool                                            _ignore;                    // Ignore swiping        
        /// <summary>
        /// One listener per toolbar layout; each is created in OnResume, detached in OnPause and
        /// disposed in OnDestroyView.
        /// </summary>
        private SwipeTouchListener                              _toolbarPortraitTouchListener;
        private SwipeTouchListener                              _toolbarLandscapeTouchListener;
        private ViewPagerAdapter                                _adapter;
        private int                                             _currentItemIndex;
        /// <summary>
        /// Keyed by application package; one page is built per entry, in the dictionary's
        /// enumeration order.
        /// </summary>
        private Dictionary<ApplicationPackage, WrapperReportList> _items;

        /// <summary>
        /// Layout resource inflated with bindings in OnCreateView.
        /// </summary>
        protected abstract int ResId { get; }
        public int CurrentItemIndex {
            get => _currentItemIndex;
            set {
                _currentItemIndex = value;
                // The carousel scrolls smoothly to the page and the dot indicator moves to the
                // same index; both come from OnCreateView, which applies the binding only after
                // looking them up.
                CurrentCarousel.SetCurrentItem(_currentItemIndex, true);
                CurrentPager.SetCurrentItem(_currentItemIndex);
            }
        }            
        public Dictionary<ApplicationPackage, WrapperReportList> Items {
            get => _items;
            set {
                _items = value;
                // A null dictionary keeps the existing adapter and pages instead of clearing them.
                if (_items == null)
                    return;

                var list = new List<IMvxView>();
                foreach (var pair in _items) {
                    // Each child list gets its wrapper as data context, and opening it closes the
                    // action list in the view model.
                    var fragment = new ReportListFragment {DataContext = pair.Value, OnOpen = () => ViewModel.IsActionListOpen = false};
                    list.Add(fragment);
                }

                // Set Data
                _adapter               = new ViewPagerAdapter(ChildFragmentManager, list);
                // With state saving off, the pager does not restore its own page after recreation;
                // the page is set through the bound CurrentItemIndex.
                CurrentCarousel.SaveEnabled = false;
                CurrentCarousel.Adapter=  _adapter;
                CurrentPager.SetViewPager(CurrentCarousel);            
            }
        }        
        // Logic
        protected ReportToolbar         CurrentToolbar { get; private set; }
        protected SwipeRefreshLayout    CurrentRefershControl { get; private set; }
        protected NonSwipeableViewPager CurrentCarousel { get; private set; }
        protected CirclePageIndicator   CurrentPager{ get; private set; }
        protected ImageView             CurrentBackgroundImg {get; private set;}
        protected CustomSortFilterControl CurrentSortFilterControl {get; private set;}
        // UI
        protected FloatingActionButton  CurrentFabBtn { get; private set; }
        protected View                  CurrentRootView { get; private set; }
        protected ViewGroup             CurrentMainLayout { get; private set; }

        //==============================================================================
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            base.OnCreateView(inflater, container, savedInstanceState);            
            CurrentRootView        = this.BindingInflate(ResId, null);
            AppThemeUtil.AddGradientBackGround(CurrentRootView);
            CurrentMainLayout      = CurrentRootView.FindViewById<ViewGroup>(Resource.Id.scc_mainLayout);
            CurrentFabBtn          = CurrentRootView.FindViewById<FloatingActionButton>(Resource.Id.repLists_fba);
            CurrentToolbar         = CurrentRootView.FindViewById<ReportToolbar>(Resource.Id.repTopNavbar_toolbar);
            CurrentCarousel        = CurrentRootView.FindViewById<NonSwipeableViewPager>(Resource.Id.repTrays_viewPager);
            // Dragging the carousel is switched off here; page changes come through
            // CurrentItemIndex.
            CurrentCarousel.PagingEnabled = false;
            CurrentRefershControl  = CurrentRootView.FindViewById<SwipeRefreshLayout>(Resource.Id.scc_refreshview);
            CurrentPager           = CurrentRootView.FindViewById<CirclePageIndicator>(Resource.Id.exportDetails_pager);
            // The indicator only displays the position: it is disabled, does not snap and saves no
            // state of its own.
            CurrentPager.Enabled   = false;
            CurrentPager.SetFillColor(AppThemeUtil.GetAppColor("#EBEAEB"));            
            CurrentPager.SetSnap(false);
            CurrentPager.SaveEnabled = false;                        
            CurrentBackgroundImg = CurrentRootView.FindViewById<ImageView>(Resource.Id.repLists_mask_icon);
            CurrentSortFilterControl = CurrentRootView.FindViewById<CustomSortFilterControl>(Resource.Id.scc_sortControl);
            ParentActivity.HideActionBar(false);
            // The host activity's search event is subscribed here and removed in OnDestroyView, so
            // the activity stops calling into a destroyed view.
            ParentActivity.SearchOpen += SearchOpen;
            // Binding comes last so that the Items and CurrentItemIndex setters find the carousel
            // and indicator already cached.
            BindViewModel();
            return CurrentRootView;
        }
        /// <summary>
        /// The pages, the current page and the title follow the view model.
        /// </summary>
        protected virtual void BindViewModel() {
            var set = this.CreateBindingSet<BaseReportListFragment<T>, T>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Bind(this).For(v => v.Items).To(vm => vm.Items);
            set.Bind(this).For(v => v.CurrentItemIndex).To(vm => vm.CurrentItemIndex);
            set.Apply();
        }        
        public override void OnDestroyView() {
            CurrentRootView    = null;
            CurrentFabBtn      = null;
            CurrentMainLayout  = null;
            ParentActivity.SearchOpen -= SearchOpen;
            // OnDestroyView relies on OnResume having created both listeners before it detaches
            // and disposes them.
            RemoveSwipeTouchListener(CurrentToolbar.ToolbarPortraitLayout, _toolbarPortraitTouchListener);
            RemoveSwipeTouchListener(CurrentToolbar.ToolbarLandscapeLayout, _toolbarLandscapeTouchListener);
            _toolbarLandscapeTouchListener.Dispose();
            _toolbarPortraitTouchListener.Dispose();
            base.OnDestroyView();
        }
        public override void OnResume() {
            // Rotation is allowed only while this fragment is resumed; OnPause locks the activity
            // back to portrait.
            ParentActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.User;
            base.OnResume();
            // New listeners are built on every resume because OnPause only detaches the previous
            // ones.
            _toolbarPortraitTouchListener = new SwipeTouchListener(Context);
            _toolbarLandscapeTouchListener = new SwipeTouchListener(Context);
            AddSwipeTouchListener(CurrentToolbar.ToolbarPortraitLayout, _toolbarPortraitTouchListener);
            AddSwipeTouchListener(CurrentToolbar.ToolbarLandscapeLayout, _toolbarLandscapeTouchListener);
            // Applies the orientation the activity has at resume time, since it may have changed
            // while paused.
            ChangeOrientation(ParentActivity.Resources.Configuration.Orientation);
        }
        public override void OnPause() {
            ParentActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            base.OnPause();
            RemoveSwipeTouchListener(CurrentToolbar.ToolbarPortraitLayout,  _toolbarPortraitTouchListener);
            RemoveSwipeTouchListener(CurrentToolbar.ToolbarLandscapeLayout, _toolbarLandscapeTouchListener);
            // Resets margins, action bar and report type to the portrait form as the activity is
            // locked to portrait.
            ChangeOrientation(Orientation.Portrait);
        }        
        public override void OnConfigurationChanged(Configuration newConfig) {
            base.OnConfigurationChanged(newConfig);
            ChangeOrientation(newConfig.Orientation);            
            // The Android orientation is converted to the core enum before it is passed to the
            // view model's analytics call.
            var convertOrientation = ViewsHelper.ConvertToCoreOrientation(newConfig.Orientation);

            ViewModel.SendGoogleAnalyticOrientationChanged(convertOrientation);
        }
        //==============================================================================
        // Logic        
        public void SearchOpen(bool isOpen) {
            // Any search change also closes the action list.
            ViewModel.IsSearchOpen = isOpen;
            ViewModel.IsActionListOpen = false;
        }

        /// <summary>
        /// Portrait shows the short report and landscape the long one: portrait sets ReportType.Short and
        /// landscape sets ReportType.Long. The view model is only told when the value differs
        /// from the current one.
        /// </summary>
        private void ChangeOrientation(Orientation orientation) {
            var reportType = ReportType.Short;
            var isPortrait = orientation == Orientation.Portrait;
            // The action bar is shown only in portrait and hidden in landscape.
            ParentActivity.HideActionBar(!isPortrait);
            // UI
            //  Report Top banner
            CurrentToolbar.SetMargin(left: 10,   right: 10);
            CurrentRefershControl.SetMargin(left: 10, right: 10);
            CurrentSortFilterControl.SetMargin(left: 10, right: 10);
            // Example: in landscape the background image gets a left margin of -10 and the report
            // type becomes Long; in portrait its left margin is 0 and the type stays Short.
            if (isPortrait) {
                CurrentBackgroundImg.SetMargin(left: 0, right: 10);
            } else {
                CurrentBackgroundImg.SetMargin(left: -10, right: 10);
                reportType = ReportType.Long;
            }            
            // If the view model already shows Long after a landscape rotation, ChangeDisplayType
            // is not called again.
            if (ViewModel.ReportDisplayType != reportType) {
                ViewModel.ChangeDisplayType(reportType);
            }                       
        }
        //==============================================================================
        // Swiping
        private void OnSwipeRight() {
            try {
                if (_ignore) return;
                ViewModel.IsActionListOpen = false;
                _ignore = true;                
                // The returned task is passed to SafeFireAndForget instead of being awaited, so
                // the finally block clears _ignore as soon as this call returns.
                ViewModel.GoToListFromSwipeRight().SafeFireAndForget(true);                
            } finally {
                _ignore = false;
            }
        }
        /// <summary>
        /// Same flow as OnSwipeRight, calling the left-swipe navigation instead.
        /// </summary>
        private void OnSwipeLeft() {
            try {
                if (_ignore) return;
                ViewModel.IsActionListOpen = false;
                _ignore = true;
                ViewModel.GoToListFromSwipeLeft().SafeFireAndForget(true);
            } finally {
                _ignore = false;
            }                
        }
        private void AddSwipeTouchListener(ViewGroup view, SwipeTouchListener touchListener) {
            // Removing first keeps each handler subscribed once to this listener if the method is
            // called again with it.
            RemoveSwipeTouchListener(view, touchListener);
            // A null layout gets no listener and no subscriptions.
            if(view == null) return;

            touchListener.SwipeLeft     += OnSwipeLeft;
            touchListener.SwipeRight    += OnSwipeRight;
            view.SetOnTouchListener(touchListener);
        }
        private void RemoveSwipeTouchListener(ViewGroup view, SwipeTouchListener touchListener) {
            // A null listener or layout is skipped, so calls made before OnResume created the
            // listeners do nothing.
            if (touchListener == null || view == null) return;
            touchListener.SwipeLeft    -= OnSwipeLeft;
            touchListener.SwipeRight   -= OnSwipeRight;
            // Clearing the touch listener leaves the layout with no touch handler at all, not only
            // without this one.
            view.SetOnTouchListener(null);
        }

    }
}
