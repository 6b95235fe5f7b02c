/*
 * Shows a group's card as three tab pages. The base call supplies RootView; this class finds the
 * three tab buttons in it and hides the tab bar while the activity's search is open. Binding
 * SelectedTab drives everything else: each value moves the pager, restyles the buttons and picks
 * the screen orientation. The search handler is attached when the view is created and detached
 * when it is destroyed.
 */
using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Binding.BindingContext;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Cards.GroupCard;

namespace Seldetro.Droid.Views.Frags.Cards.GroupCard
{
    /// <summary>
    /// Group card: details, chart and members pages under a bottom tab bar, the group counterpart
    /// of CowCardView.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.contentFrame, true)]
    [Register(nameof(GroupCardView))]
    public class GroupCardView : BaseEntityCardView<GroupCardViewModel>
    {
        private AppCompatImageButton _tabItemDetails, _tabItemGraph, _tabItemMembers;
        /// <summary>
        /// Kept even while the fragment is detached, so SetSelectedTab can apply the last bound tab
        /// later.
        /// </summary>
        private CardTabs _selectedTab;

        /// <summary>
        /// Order must match the page order of ViewPagerAdapter: Details 0, Chart 1, Members 2.
        /// </summary>
        private readonly List<CardTabs> _tabMapping = new List<CardTabs>
        {
            CardTabs.Details,
            CardTabs.Chart,
            CardTabs.Members
        };

        /// <summary>
        /// Bound from the view model; every assignment stores the tab first and then applies it.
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

        public override int ResId => Resource.Layout.GroupCardView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The buttons must be found before BindViewModel, because applying the bindings sets
            // SelectedTab, which styles these buttons.
            _tabItemDetails = RootView.FindViewById<AppCompatImageButton>(Resource.Id.btn_tabItem_details);
            _tabItemGraph = RootView.FindViewById<AppCompatImageButton>(Resource.Id.btn_tabItem_graph);
            _tabItemMembers = RootView.FindViewById<AppCompatImageButton>(Resource.Id.btn_tabItem_groupMembers);
            // Removing before adding keeps a single handler when the view is recreated while the
            // same activity lives.
            ParentActivity.SearchOpen -= ParentActivityOnSearchOpen;
            ParentActivity.SearchOpen += ParentActivityOnSearchOpen;

            BindViewModel();

            return RootView;
        }

        public override void OnPause()
        {
            base.OnPause();

            // Leaving the card resets to portrait in both the activity and the view model.
            ParentActivity.RequestedOrientation = ScreenOrientation.Portrait;
            ViewModel.Orientation = CoreOrientation.Portrait;
        }

        public override void OnDestroyView()
        {
            // Detached here so the activity no longer shows or hides tab buttons of a destroyed
            // view.
            ParentActivity.SearchOpen -= ParentActivityOnSearchOpen;

            base.OnDestroyView();
        }

        private void SetSelectedTab()
        {
            // The bound SelectedTab can arrive before the fragment is attached; then it is only
            // stored.
            if (ParentActivity == null)
                return;

            // Example: Members has index 2 in _tabMapping, so the pager jumps straight to page 2;
            // false turns off the scroll animation.
            ViewPager.SetCurrentItem(_tabMapping.IndexOf(SelectedTab), false);

            // Only the button that matches SelectedTab gets the selected style; the other two are
            // reset.
            SetTabStyle(_tabItemDetails, SelectedTab == CardTabs.Details);
            SetTabStyle(_tabItemGraph, SelectedTab == CardTabs.Chart);
            SetTabStyle(_tabItemMembers, SelectedTab == CardTabs.Members);

            // Only the chart may rotate; the other tabs pin the screen to portrait.
            ParentActivity.RequestedOrientation = SelectedTab == CardTabs.Chart ? ScreenOrientation.User : ScreenOrientation.Portrait;
        }

        private void ParentActivityOnSearchOpen(bool isOpen)
        {
            // An open search hides the tab bar, and closing the search shows it again.
            SetTabsVisibility(!isOpen);
        }

        private void BindViewModel()
        {
            var bindingSet = this.CreateBindingSet<GroupCardView, GroupCardViewModel>();

            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title);
            bindingSet.Bind(this).For(v => v.SelectedTab).To(vm => vm.SelectedTab);
            bindingSet.Bind(this).For(v => v.Orientation).To(vm => vm.Orientation);
            bindingSet.Bind(this).For(v => v.ViewModelInitialize).To(vm => vm.ViewModelInitialize);

            // Applying the set pushes the view model's current values, so SelectedTab's setter
            // runs here with the fragment attached.
            bindingSet.Apply();
        }
    }
}
