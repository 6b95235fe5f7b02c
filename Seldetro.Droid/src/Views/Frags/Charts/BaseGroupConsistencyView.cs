/*
 * Builds a group consistency chart in a layout with a side panel that can be shown or hidden.
 * OnCreateView inflates the layout, finds the panel and chart containers, applies the panel state,
 * binds IsPanelOpen to the view model and then adds the chart. When IsPanelOpen changes,
 * SetIsPanelOpen reattaches both containers with new width weights. AddGraphData draws the first
 * two legend series and two fixed thresholds, and the axis and zoom overrides set a 0–800 scale
 * and a first view scaled by 0.8.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.ViewModels.Cards;
using Com.Syncfusion.Charts;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using static Seldetro.Core.Helpers.ChartHelper;
using AreaSeries = Com.Syncfusion.Charts.AreaSeries;

namespace Seldetro.Droid.Views.Frags.Charts
{
    public abstract class BaseGroupConsistencyView : BaseGroupChartView
    {
        private View _rootView;
        private FrameLayout _chartLayout;
        private ViewGroup _chartPanel;
        private RelativeLayout _chartConsistencyLayout;
        private RelativeLayout _chartPanelLayout;

        protected override int MaxDays => 420;
        protected override int MinDays => 7;

        private bool _isPanelOpen;

        /// <summary>
        /// Bound from the view model's ConsistencyInfo.IsPanelOpen; setting it depends on the
        /// containers that OnCreateView has found.
        /// </summary>
        public bool IsPanelOpen
        {
            get { return _isPanelOpen; }
            set
            {
                // Equal values return early, so the views are not detached and reattached for
                // nothing.
                if (_isPanelOpen == value)
                    return;
                _isPanelOpen = value;
                SetIsPanelOpen();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Cleared before the base inflates the layout; the chart is instead built by
            // CreateChart at the end and placed in _chartLayout.
            IsChartCreationNeeded = false;
            _rootView = OnCreateView(inflater, container, savedInstanceState, Resource.Layout.WidgetGraphGroupConsistency);
            _chartConsistencyLayout = _rootView.FindViewById<RelativeLayout>(Resource.Id.chartConsistencyLayout);
            _chartPanelLayout = _rootView.FindViewById<RelativeLayout>(Resource.Id.chartPanelLayout);
            _chartLayout = _rootView.FindViewById<FrameLayout>(Resource.Id.chartLayout);
            _chartPanel = _rootView.FindViewById<ViewGroup>(Resource.Id.chartPanel);
            // Applies the current state (false until the binding delivers a value), because the
            // setter only reacts to changes.
            SetIsPanelOpen();

            // Binds the view model's ConsistencyInfo.IsPanelOpen to IsPanelOpen, so each change
            // runs SetIsPanelOpen through the setter.
            var set = this.CreateBindingSet<BaseGroupConsistencyView, BaseChartViewModel>();
            set
                .Bind(this)
                .For(v => v.IsPanelOpen)
                .To(vm => vm.ConsistencyInfo.IsPanelOpen);
            set.Apply();

            // Added last, after the panel weights are in place.
            _chartLayout.AddView(CreateChart());
            return _rootView;
        }

        /// <summary>
        /// Moves width between panel and chart: 20/80 when open, 0/100 with the panel invisible
        /// when closed. Each container's child is removed before the layout parameters change and
        /// added back afterwards, then both children request a new layout.
        /// </summary>
        private void SetIsPanelOpen()
        {
            _chartPanelLayout.RemoveView(_chartPanel);
            _chartConsistencyLayout.RemoveView(_chartLayout);

            if (IsPanelOpen)
            {
                _chartPanelLayout.Visibility = ViewStates.Visible;
                // Width 0 lets the LinearLayout weights share out the width: 0.2 for the panel,
                // 0.8 for the chart.
                _chartPanelLayout.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.2f);
                _chartConsistencyLayout.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.8f);
            }
            else
            {
                // Invisible keeps the panel in the hierarchy; with width 0 and weight 0 it takes
                // no room.
                _chartPanelLayout.Visibility = ViewStates.Invisible;
                _chartPanelLayout.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0f);
                _chartConsistencyLayout.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1f);
            }

            _chartPanelLayout.AddView(_chartPanel);
            _chartConsistencyLayout.AddView(_chartLayout);
            _chartPanel.RequestLayout();
            _chartLayout.RequestLayout();
        }

        protected override async Task AddGraphData()
        {
            var taskList = new List<Task>();
            // The series are those of the graph type's legend: the rumination variability, then the
            // average daily rumination.
            var legend = BaseChartVm.LegendItems;

            // legend[0] and legend[1] need at least two legend items. The first series gets stroke
            // width 0 and a transparent stroke, so its area has no outline; the callback does
            // nothing for a series that is not an AreaSeries.
            var task = SetChartDataTask(legend[0].Setting.SeriesName,
                obj =>
                {
                    if (!(obj is AreaSeries areaSeries))
                        return;
                    areaSeries.StrokeWidth = 0;
                    areaSeries.StrokeColor = Color.Transparent;
                });
            taskList.Add(task);

            // The second series keeps its default style.
            task = SetChartDataTask(legend[1].Setting.SeriesName);
            taskList.Add(task);

            // Two fixed thresholds at 100 and 120 on the 0–800 scale.
            AddThreshold(100, 2, "#FFCC08");
            AddThreshold(120, 30, "#4DF04D3A");

            // WhenAny returns once the first series task finishes; the other one keeps running.
            if (taskList.Count > 0)
                await Task.WhenAny(taskList);
        }

        protected override DateTimeAxis GetHorizontalAxis()
        {
            // Set before the base builds the axis; unlike the daily heat-stress charts, these show
            // days.
            IsDisplayDays = true;
            return base.GetHorizontalAxis();
        }

        public override NumericalAxis GetVerticalAxis()
        {
            var vertical = base.GetVerticalAxis();
            vertical.Maximum = 800;
            vertical.Minimum = 0;
            return vertical;
        }

        public override Controls.SFZoomBehavior AddPanAndZoomBehavior()
        {
            var zoomBehavior = base.AddPanAndZoomBehavior();
            if (Zoom != null)
                Zoom.MaximumZoomLevel = (float) (MaxDays / MinDays * 0.5);
            // The daily heat-stress window scaled by 0.8: factor ≈ 0.43 × 0.8 ≈ 0.34, position ≈
            // 0.57 × 0.8 ≈ 0.46.
            Chart.PrimaryAxis.ZoomFactor = (float) 180 / MaxDays * 0.8;
            Chart.PrimaryAxis.ZoomPosition = (1 - (float)180 / MaxDays) * 0.8;
            return zoomBehavior;
        }
    }
}
