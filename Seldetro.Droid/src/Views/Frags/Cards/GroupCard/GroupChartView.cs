/*
 * Hosts one chart fragment per chart type in a pager the user cannot swipe, and shows the legend
 * layout that matches the current orientation. OnCreateView gives the pager an empty adapter
 * before binding. A bound GraphTypesItems then rebuilds the adapter from ViewFactory's views, and
 * SelectedGraph moves the pager to the item's Index. Orientation is applied on resume and on each
 * configuration change. The adapter's items are cleared when the fragment is destroyed.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.ViewModels.Cards.GroupCard;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.CustomControls.Pager;
using Seldetro.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Views;

namespace Seldetro.Droid.Views.Frags.Cards.GroupCard
{
    /// <summary>
    /// Chart page of the group card, the group counterpart of CowChartView: one pager page per
    /// chart type, and the legend that fits the device orientation.
    /// </summary>
    public class GroupChartView : BaseFragmentView<GroupChartViewModel>
    {
        private View _rootView;
        private NonSwipeableViewPager _viewPager;
        private ViewPagerAdapter _adapter;
        private ViewGroup _legendLandscapeLayout;
        private ViewGroup _legendPortraitLayout;
        private ChartTypeItem _selectedGraph;
        private List<ChartTypeItem> _graphTypesItems;

        /// <summary>
        /// A null selection is stored but leaves the pager where it is.
        /// </summary>
        public ChartTypeItem SelectedGraph
        {
            get => _selectedGraph;
            set
            {
                _selectedGraph = value;
                if (_selectedGraph == null || _viewPager == null)
                    return;

                // The item's Index is used as the page position, and the move is animated.
                _viewPager.SetCurrentItem(_selectedGraph.Index, true);
            }
        }

        public List<ChartTypeItem> GraphTypesItems
        {
            get => _graphTypesItems;
            set
            {
                _graphTypesItems = value;
                // Before OnCreateView the pager is null, so a list set that early is only stored.
                if (_viewPager != null)
                {
                    SetCharts();
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.GroupChartView, null);

            _legendLandscapeLayout = _rootView.FindViewById<ViewGroup>(Resource.Id.legendLandscapeLayout);
            _legendPortraitLayout = _rootView.FindViewById<ViewGroup>(Resource.Id.legendPortraitLayout);
            // The pager must exist before binding, because the binding may set GraphTypesItems and
            // SelectedGraph at once.
            _viewPager = _rootView.FindViewById<NonSwipeableViewPager>(Resource.Id.chart_pager);
            // The pager's own state is not saved or restored, so its page comes only from
            // SelectedGraph.
            _viewPager.SaveEnabled = false;
            _viewPager.PagingEnabled = false;
            // The empty adapter gives the pager a valid adapter until the graph types arrive.
            _adapter = new ViewPagerAdapter(ChildFragmentManager, new List<IMvxView>());
            _viewPager.Adapter = _adapter;

            BindViewModel();

            return _rootView;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The orientation is read again on each resume, so the legend and the view model match
            // the device when the user returns.
            ChangeOrientation(Resources.Configuration.Orientation);
        }

        public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            ChangeOrientation(newConfig.Orientation);
        }

        public override void OnDestroy()
        {
            // Null-conditional in case OnCreateView, which creates the adapter, never ran.
            _adapter?.ClearItems();
            base.OnDestroy();
        }

        /// <summary>
        /// Types the factory has no view for get no page.
        /// </summary>
        private void SetCharts()
        {
            var charts = new List<IMvxView>();
            // GraphTypesItems must be non-null here, because the loop reads it directly.
            foreach (var graphType in GraphTypesItems)
            {
                var chartView = ViewFactory.CreateGraphView(graphType.GraphType, ViewModel);
                if (chartView != null)
                {
                    charts.Add(chartView);
                }
            }

            // The old adapter is replaced rather than updated, so the pager reloads every page.
            _adapter = new ViewPagerAdapter(ChildFragmentManager, charts);
            _viewPager.Adapter = _adapter;
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<GroupChartView, GroupChartViewModel>();
            set.Bind(this).For(v => v.GraphTypesItems).To(vm => vm.GraphTypesItems);
            set.Bind(this).For(v => v.SelectedGraph).To(vm => vm.SelectedGraph);
            set.Apply();
        }

        /// <summary>
        /// Each orientation shows its own legend and is passed on to the view model.
        /// </summary>
        private void ChangeOrientation(global::Android.Content.Res.Orientation orientation)
        {
            // Any orientation other than portrait or landscape, such as undefined, changes
            // nothing.
            switch (orientation)
            {
                case global::Android.Content.Res.Orientation.Portrait:
                    if (_legendLandscapeLayout != null)
                        _legendLandscapeLayout.Visibility = ViewStates.Gone;
                    if (_legendPortraitLayout != null)
                        _legendPortraitLayout.Visibility = ViewStates.Visible;
                    // ViewModel is used without a null check, so a view model must be bound by
                    // resume time.
                    ViewModel.Orientation = CoreOrientation.Portrait;
                    break;
                case global::Android.Content.Res.Orientation.Landscape:
                    if (_legendLandscapeLayout != null)
                        _legendLandscapeLayout.Visibility = ViewStates.Visible;
                    if (_legendPortraitLayout != null)
                        _legendPortraitLayout.Visibility = ViewStates.Gone;
                    ViewModel.Orientation = CoreOrientation.Landscape;
                    break;
            }
        }
    }
}
