/*
 * Hosts a cow's charts as pages of a pager, with one legend for portrait and one for landscape.
 * Binding feeds GraphTypesItems, which builds one chart view per graph type into the pager, and
 * SelectedGraph, which turns to that page and sizes the landscape legend. OnCreateView finds the
 * legends and creates an empty pager before binding, because both bound setters use them.
 * Orientation is read on resume and on configuration change to switch the visible legend and to
 * tell the view model.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Runtime;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.Extensions;
using Seldetro.Droid.Helpers;
using Seldetro.Droid.Views.Frags.Charts;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Views;
using Seldetro.Droid.CustomControls.Pager;
using Orientation = Seldetro.Core.Enums.CoreOrientation;

namespace Seldetro.Droid.Views.Frags.Cards.CowCards
{
    public class CowChartView : BaseFragmentView<CowChartViewModel>
    {
        public ChartTypeItem SelectedGraph
        {
            get => _selectedGraph;

            set
            {
                // The value is stored even when null, but a null selection leaves the page and the
                // legend as they are.
                _selectedGraph = value;
                if (_selectedGraph == null)
                {
                    return;
                }

                UpdateLandscapeLegendDetailsByGraphType(_selectedGraph.GraphType);
                
                // The item's Index is used directly as the page position, and the change is
                // animated.
                _viewPager.SetCurrentItem(_selectedGraph.Index, true);
            }
        }

        private void UpdateLandscapeLegendDetailsByGraphType(GraphType graphType)
        {
            // A legend without layout parameters has no height to change, so nothing is done.
            if (_legendLandscapeLayout.LayoutParameters == null)
            {
                return;
            }

            var defaultSize = 40f.DipToPx();
            var addSize = 30f.DipToPx();
            // The height is 40dp, or 70dp (40 + 30) when the stored selection is
            // PredictiveCircleMilking; the setter calls this only after storing a non-null
            // selection.
            _legendLandscapeLayout.LayoutParameters.Height = _selectedGraph.GraphType == GraphType.PredictiveCircleMilking ? defaultSize + addSize : defaultSize;
        }

        public List<ChartTypeItem> GraphTypesItems
        {
            get => _graphTypesItems;

            set
            {
                _graphTypesItems = value;

                // Before OnCreateView has created the pager, the list is only stored and no pages
                // are built from it.
                if (_viewPager != null)
                {
                    SetCharts();
                }
            }
        }

        /// <summary>
        /// Replaces the pager's adapter with a new one over a fresh list of chart views, built in
        /// list order.
        /// </summary>
        private void SetCharts()
        {
            _charts = new List<IMvxView>();

            foreach (var graphType in GraphTypesItems)
            {
                var chartView = ViewFactory.CreateGraphView<CowChartViewModel>(graphType.GraphType, ViewModel);
                // Graph types for which the factory returns no view get no page, so every later
                // chart sits one position lower than its place in GraphTypesItems.
                if (chartView != null)
                {
                    _charts.Add(chartView);
                }
            }

            _adapter = new ViewPagerAdapter(ChildFragmentManager, _charts);

            _viewPager.SaveEnabled = false;
            // Paging is switched off on the pager, which leaves the SelectedGraph setter to change
            // pages.
            _viewPager.PagingEnabled = false;
            _viewPager.Adapter = _adapter;
        }

        private ViewPagerAdapter _adapter;
        /// <summary>
        /// Chart views in page order, shared with the current adapter.
        /// </summary>
        private List<IMvxView> _charts;
        private ViewGroup _legendLandscapeLayout;
        private ViewGroup _legendPortraitLayout;

        private View _rootView;

        private NonSwipeableViewPager _viewPager;
        private ChartTypeItem _selectedGraph;
        private List<ChartTypeItem> _graphTypesItems;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The layout is inflated with no parent, and the tree is returned for the fragment to
            // attach.
            _rootView = this.BindingInflate(Resource.Layout.cow_chart_layout, null);

            _legendLandscapeLayout = _rootView.FindViewById<ViewGroup>(Resource.Id.legendLandscapeLayout);
            _legendPortraitLayout = _rootView.FindViewById<ViewGroup>(Resource.Id.legendPortraitLayout);
            _legendPortraitLayout?.Invalidate();
            // SetView and the legend lookups come before binding, because applying the binding
            // runs the GraphTypesItems and SelectedGraph setters, which use the pager and the
            // landscape legend.
            SetView();
            BindViewModel();

            return _rootView;
        }

        public override void OnResume()
        {
            base.OnResume();
            
            // The screen orientation is passed on as is. ChangeOrientation sets
            // the same value again for portrait and landscape and also switches which legend is
            // shown.
            ViewModel.Orientation = Resources.Configuration.Orientation == global::Android.Content.Res.Orientation.Landscape
                ? Orientation.Landscape
                : Orientation.Portrait;
            ChangeOrientation(Resources.Configuration.Orientation);
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<CowChartView,
                CowChartViewModel>();
            set.Bind(this).For(v => v.GraphTypesItems).To(vm => vm.GraphTypesItems);
            set.Bind(this).For(v => v.SelectedGraph).To(vm => vm.SelectedGraph);
            set.Apply();
        }

        private void SetView()
        {
            _viewPager = _rootView.FindViewById<NonSwipeableViewPager>(Resource.Id.cow_chart_view_pager);
            _charts = new List<IMvxView>();
            _adapter = new ViewPagerAdapter(ChildFragmentManager, _charts);
           
            _viewPager.SaveEnabled = false;
            _viewPager.PagingEnabled = false;
            _viewPager.Adapter = _adapter;
        }
            
        public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            ChangeOrientation(newConfig.Orientation);
        }

        /// <summary>
        /// Orientations other than portrait and landscape fall through the switch and change
        /// nothing.
        /// </summary>
        private void ChangeOrientation(global::Android.Content.Res.Orientation orientation)
        {
            switch (orientation)
            {
                case global::Android.Content.Res.Orientation.Portrait:
                    _legendLandscapeLayout.Visibility = ViewStates.Gone;
                    _legendPortraitLayout.Visibility = ViewStates.Visible;
                    ViewModel.Orientation = Orientation.Portrait;
                    break;
                case global::Android.Content.Res.Orientation.Landscape:
                    _legendLandscapeLayout.Visibility = ViewStates.Visible;
                    _legendPortraitLayout.Visibility = ViewStates.Gone;
                    ViewModel.Orientation = Orientation.Landscape;
                    break;
            }
        }

        public override void OnDestroy()
        {
            // ClearItems runs on whichever adapter is current, either the empty one from SetView
            // or the latest one from SetCharts.
            _adapter?.ClearItems();
            base.OnDestroy();
        }
    }
}
