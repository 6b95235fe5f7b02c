/*
 * Hosts a Syncfusion SfChart in a fragment. The chart is built only when SelectedGraph matches
 * this view's GraphType. It is filled when HasData becomes true, which runs the subclass's
 * AddGraphData, attaches trackball and zoom behaviors and starts AddAnnotations. OnCreateView must
 * run before SelectedGraph is set, and SelectedGraph must be set before HasData, because the
 * HasData setter does nothing while Chart is null. Series are built from legend settings, filled
 * on a worker thread, then posted to the UI thread; a series is skipped when one with the same
 * label already exists, and added ones are recorded in CurrentSeries. The file also holds a
 * top-right dialog fragment that tracks whether it is showing, and two series subclasses that
 * supply renderers.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.ViewModels.Cards.Infra;
using Seldetro.Droid.CustomControls.Charts;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.Views.Frags.Charts.Controls;
using Com.Syncfusion.Charts;
using Com.Syncfusion.Schedule;
using GifImageView;
using Java.Interop;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using SkiaSharp.Views.Android;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace Seldetro.Droid.Views.Frags.Charts
{
    public abstract class BaseChartView : CustomViews.CustomMvxFragmentCache
    {
        #region Properties
        protected readonly ILogService LogService = AppServices.GetIocDependcy<ILogService>();
        private ViewGroup _rootView;
        /// <summary>
        /// Scratch value shared by both axis label handlers; each label overwrites it before use.
        /// </summary>
        private DateTime _dateTime;
        /// <summary>
        /// Replaced by CreateChart and SetData without cancelling the earlier source; cancelled by
        /// ClearData and OnDestroyView.
        /// </summary>
        protected CancellationTokenSource Token;
        //charts behaviors
        protected SFZoomBehavior Zoom;
        protected SFCustomTarackballBehavior TrackballBehavior;
        /// <summary>
        /// Keyed by series name and filled by OnSeriesAdded, so only the first series added under a
        /// name is kept; emptied by ClearData.
        /// </summary>
        protected Dictionary<SeriesNames, ChartSeries> CurrentSeries = new Dictionary<SeriesNames, ChartSeries>();
        /// <summary>
        /// Read only when GetHorizontalAxis builds the axis, so it must be set before CreateChart
        /// to choose between day and month labels.
        /// </summary>
        protected bool IsDisplayDays = true;
        private ChartTypeItem _selectedGraph;
        private bool _hasData;

        /// <summary>
        /// When false, selecting this view's graph type never builds a chart.
        /// </summary>
        protected bool IsChartCreationNeeded { get; set; } = true;
        #endregion

        #region Abstracts
        protected abstract Task AddGraphData();
        protected abstract void BindViewModel();
        public abstract GraphType GraphType { get; }
        #endregion

        #region Properties

        /// <summary>
        /// Null when the bound view model does not implement ICardChartViewModel.
        /// </summary>
        protected ICardChartViewModel BaseChartVm => ViewModel as ICardChartViewModel;

        protected SfChart Chart { get; set; }

        public ChartTypeItem SelectedGraph
        {
            get { return _selectedGraph; }
            set
            {
                _selectedGraph = value;

                if (SelectedGraph != null)
                {
                    // The chart is built at most once per view: only for a matching graph type,
                    // only while no chart exists, and only if creation is allowed. _rootView must
                    // already be inflated.
                    if (SelectedGraph.GraphType == GraphType && Chart == null && IsChartCreationNeeded)
                    {
                        _rootView.AddView(CreateChart());
                    }
                }
            }
        }

        public bool HasData
        {
            get { return _hasData; }
            set
            {
                // The value is stored even when no chart exists yet, but nothing is loaded or
                // cleared in that case.
                _hasData = value;
                if (Chart == null) return;

                //clear graph
                if (!_hasData)
                {
                    ClearData();
                    return;
                }

                if (SelectedGraph != null)
                {
                    if (SelectedGraph.GraphType == GraphType)
                    {
                        // Data loading runs without being awaited, so the behaviors and
                        // annotations below are attached before the series arrive.
                        SetData().SafeFireAndForget();
                        Chart.Behaviors.Add(AddChartTrackBallBehavior());
                        Chart.Behaviors.Add(AddPanAndZoomBehavior());
                        AddAnnotations().SafeFireAndForget(false);
                    }
                }
            }
        }

        #endregion

        #region Override

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // A chart kept by OnDestroyView during sub page navigation is attached again to the
            // new root view.
            _rootView = this.BindingInflate(Resource.Layout.chart_card_layout, null) as ViewGroup;
            if (Chart != null && _rootView != null)
            {
                _rootView.AddView(Chart);
            }
            BindViewModel();
            return _rootView;
        }

        /// <summary>
        /// Inflates a caller-chosen layout; unlike the override above, it does not reattach an
        /// existing chart.
        /// </summary>
        public View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState, int resourceId)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _rootView = this.BindingInflate(resourceId, null) as ViewGroup;
            BindViewModel();
            return _rootView;
        }
        #endregion

        #region Axis creation

        /// <summary>
        /// Create vertical axis
        /// </summary>
        /// <returns></returns>
        public virtual NumericalAxis GetVerticalAxis()
        {
            //Initialize the instance for numeric axis
            var numericalAxis = new NumericalAxis
            {
                TickPosition = AxisElementPosition.Inside,
                LabelStyle =
                {
                    LabelsPosition = AxisElementPosition.Inside
                },
                ShowMinorGridLines = true,
                MajorGridLineStyle =
                {
                    StrokeColor = AppThemeUtil.GetAppColor("#9FA1A1"),
                    StrokeWidth = 2,
                },
            };
            // Labels and ticks sit inside the plot area, and minor grid lines are shown alongside
            // gray major lines of width 2.
            return numericalAxis;
        }

        /// <summary>
        /// Create hirozental axis
        /// </summary>
        /// <returns></returns>
        protected virtual DateTimeAxis GetHorizontalAxis()
        {
            //Initialize the instance for date time axis
            var dateTimeAxis = new DateTimeAxis
            {
                ShowMinorGridLines = false,
                ShowMajorGridLines = false,
                MajorGridLineStyle =
                {
                    StrokeColor = AppThemeUtil.GetAppColor("#9FA1A1"),
                    StrokeWidth = 2,
                },
            };
            // The handler is fixed when the axis is created; changing IsDisplayDays later does not
            // affect an existing axis.
            if (IsDisplayDays)
            {
                dateTimeAxis.LabelCreated += AxisXWithDays;
            }
            else
            {
                dateTimeAxis.LabelCreated += AxisXWithMonth;
            }

            return dateTimeAxis;
        }

        public void AxisXWithDays(object sender, ChartAxis.LabelCreatedEventArgs e)
        {
            var dateTimeProvider = Mvx.IoCProvider.Resolve<IDateTimeProvider>();
            // Axis positions are OLE Automation dates, so FromOADate turns the double back into a
            // DateTime.
            _dateTime = DateTime.FromOADate(e.AxisLabel.Position);

            // Only hour and minute are checked, so a point at 00:00:30 counts as a date without
            // time.
            var hasTime = _dateTime.Hour != 0 || _dateTime.Minute != 0;

            var firstLabel = dateTimeProvider.GetDateTimeFormatted(_dateTime, "MMM d");
            if (hasTime)
            {
                // The hour is not padded but the minute is: 9:05 gives "9:05" and 14:30 gives
                // "14:30", shown on a second line under the "MMM d" date.
                var label = $"{_dateTime.Hour}:{_dateTime.Minute:00}";
                e.AxisLabel.LabelContent = $"{firstLabel}\n{label}";
            }
            else
            {
                e.AxisLabel.LabelContent = firstLabel;
            }

        }

        #endregion

        #region Graph behaviors
        /// <summary>
        /// Each call replaces the stored TrackballBehavior, so the field refers to the latest
        /// instance created.
        /// </summary>
        public virtual SFCustomTarackballBehavior AddChartTrackBallBehavior()
        {
            //Initialize tarckball behavior for chart
            TrackballBehavior  = new SFCustomTarackballBehavior
            {
                ShowLabel = true,
                ShowLine = true,
            };
            return TrackballBehavior;
        }

        /// <summary>
        /// Skips series that are missing or not selected. Otherwise it starts loading and adds the
        /// task to taskList so the caller can await all series together.
        /// </summary>
        protected void SetChartSeries(SetupInfoModel series, SeriesNames seriesName, List<Task> taskList)
        {
            if (series == null) return;

            if (!series.IsSelected)
                return;

            var task = SetChartDataTask(seriesName);
            taskList.Add(task);
        }

        public virtual SFZoomBehavior AddPanAndZoomBehavior()
        {
            // Zooming works on both axes.
            Zoom = new SFZoomBehavior
            {
                ZoomMode = ZoomMode.Xy,
                ZoomingEnabled = true,
            };
            return Zoom;
        }
        #endregion

        #region Chart methods

        public void AxisXWithMonth(object sender, ChartAxis.LabelCreatedEventArgs e)
        {
            _dateTime = DateTime.FromOADate(e.AxisLabel.Position);
            // Assumes the chart's primary axis is the DateTimeAxis set by CreateChart.
            var axis = (DateTimeAxis)Chart.PrimaryAxis;
            var dateTimeProvider = Mvx.IoCProvider.Resolve<IDateTimeProvider>();

            // The pattern follows the axis's current interval: a Days interval gives "MMM d", and
            // any other interval gives month only, "MMM".
            e.AxisLabel.LabelContent = dateTimeProvider.GetDateTimeFormatted(_dateTime,
                axis.ActualIntervalType == DateTimeIntervalType.Days ? "MMM d" : "MMM");
            
        }

        /// <summary>
        /// Maps the legend's series type to a chart series. A type not in the switch returns null.
        /// </summary>
        public ChartSeries AddSeries(ChartLegendItem legend)
        {
            ChartSeries chartSeries;
            switch (legend.Setting.SeriesType)
            {
                case SeriesTypes.Line:
                    {
                        chartSeries = new LineSeries()
                        {
                            StrokeWidth = (float)legend.Setting.StrokeThickness,
                            Color = AppThemeUtil.GetAppColor(legend.Setting.SeriesLineColor),
                        };
                        break;
                    }
                case SeriesTypes.Area:
                    {
                        chartSeries = new CustomAreaSeries()
                        {
                            StrokeColor = AppThemeUtil.GetAppColor(legend.Setting.SeriesLineColor),
                            Color = AppThemeUtil.GetAppColor(legend.Setting.SeriesAreaColor),
                        };
                        break;
                    }
                case SeriesTypes.Bar:
                    // Bar series carry no grouping label.
                    chartSeries = new StackingColumnSeries()
                    {
                        Color = AppThemeUtil.GetAppColor(legend.Setting.SeriesLineColor)
                    };
                    break;
                case SeriesTypes.Events:
                    chartSeries = new LineSeries()
                    {
                        Color = AppThemeUtil.GetAppColor("#00000000")
                    };
                    break;
                case SeriesTypes.GroupedStackedBar:
                    // The series name serves as the grouping label, so each named series stacks in
                    // its own group.
                    chartSeries = new StackingColumnSeries()
                    {
                        Color = AppThemeUtil.GetAppColor(legend.Setting.SeriesLineColor),
                        GroupingLabel = legend.Setting.SeriesName.ToString()

                    };
                    break;

                default:
                    return null;
            }

            chartSeries.EnableAnimation = true;
            // The label is the series name; SetChartDataTask compares labels to reject duplicates.
            chartSeries.Label = legend.Setting.SeriesName.ToString();
            return chartSeries;
        }


        /// <summary>
        /// When changing the seriesName we can change the list
        /// </summary>
        /// <param name="seriesName"></param>
        /// <param name="seriesHandle"></param>
        /// <returns></returns>
        public async Task SetChartDataTask(SeriesNames seriesName, Action<ChartSeries> seriesHandle = null)
        {
            // Nothing is added unless both a legend item and a result series match seriesName.
            var legend = BaseChartVm?.LegendItems.FirstOrDefault(l => l.Setting.SeriesName == seriesName);

            if (legend != null && BaseChartVm.GraphResult != null)
            {
                var series = BaseChartVm?.GraphResult?.Series?.FirstOrDefault(s => s.SeriesName == legend.Setting.SeriesName);
                if (series != null)
                {
                    var chartSeries = AddSeries(legend);
                    // Converts the result values into data points before the second overload binds
                    // them and posts them to the chart.
                    var sfDataPoints = await ChartHelper.GetSFDataPointAsync(series.Values, seriesName);
                    await SetChartDataTask(seriesName, chartSeries, sfDataPoints, seriesHandle);
                }
            }
        }

        public Task SetChartDataTask(SeriesNames seriesName, ChartSeries series, ObservableCollection<SFDataPoint> sfDataPoints, Action<ChartSeries> seriesHandle = null)
        {
            // Binding runs on a thread pool thread; only touching Chart.Series is posted back to
            // the UI thread.
            return Task.Run(() =>
            {
                try
                {
                    if (series is XyDataSeries xySeries)
                    {
                        xySeries.ItemsSource = sfDataPoints;
                        // These name the properties the chart reads from each data point for the x
                        // and y values.
                        xySeries.XBindingPath = "Date";
                        xySeries.YBindingPath = "Data";
                    }

                    // With no chart, neither the handler nor the series addition runs.
                    Chart?.Post(() =>
                    {
                        // The handler runs before the duplicate check, so it sees the series even
                        // when the series is then dropped.
                        seriesHandle?.Invoke(series);

                        // A series whose label is already on the chart is discarded, and
                        // OnSeriesAdded is not called for it.
                        if (Chart?.Series == null || Chart.Series.Any(s => s.Label == series.Label))
                        {
                            return;
                        }
                        
                        Chart.Series.Add(series);

                        OnSeriesAdded(series, seriesName);
                    });
                }
                catch (TaskCanceledException e)
                {
                    // Only cancellation is logged here; any other exception faults the returned
                    // task.
                    Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
                }
            });
        }

        /// <summary>
        /// Threshold band between the values1 (low) and values2 (high) series.
        /// </summary>
        public async Task<RangeAreaSeries> CreateRangeAreaSeries(List<PointModel> values1, List<PointModel> values2, SeriesNames seriesName)
        {        
            // Points pair values1 as Low with values2 as High to form a translucent gray band with
            // no outline.
            var rangeArea = new CustomRangeAreaSeries
            {
                EnableAnimation = true,
                ItemsSource = await ChartHelper.GetSFDataPointAsync(values1, values2, seriesName),
                XBindingPath = "Date",
                High = "High",
                Low = "Low",
                Color = AppThemeUtil.GetAppColor("#9FA1A1"),
                Alpha = 0.4f,
                StrokeWidth = 0
            };
            // The addition is posted and not checked for duplicates, so the series is returned
            // before it is on the chart, and each call adds another band.
            Chart?.Post(() =>
            {
                if (Chart != null && Chart.Series != null)
                {
                    Chart.Series.Add(rangeArea);
                }
            });

            return rangeArea;
        }

        /// <summary>
        /// Converts an axis value to a screen coordinate on the primary or secondary axis, and
        /// gives 0 when no chart exists.
        /// </summary>
        public float ChartFunctionWrapper(bool isPrimaryAxis, double value) => Chart?.ValueToPoint(isPrimaryAxis ? Chart.PrimaryAxis : Chart.SecondaryAxis, value) ?? 0;
        #endregion

        #region Clear Data
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // The root view is always emptied, but the chart object survives when a sub page was
            // opened, so OnCreateView can reattach it.
            _rootView.RemoveAllViews();
            _rootView = null;

            // dont clear the data if we navigating to dialog
            if (!(BaseChartVm?.NavigatedToSubPage ?? false))
            {
                // task cancellation
                Token?.Cancel();
                // clear data
                ClearData();
                (Chart as ViewGroup)?.ClearDisappearingChildren();
                Chart = null;
            }
        }

        /// <summary>
        /// Adds a colored band to the vertical axis starting at startPoint and spanning size units,
        /// so a start of 70 and a size of 10 shade 70 to 80. Requires a chart.
        /// </summary>
        public void AddThreshold(int startPoint, int size, string color)
        {
            //Initializing NumericalStripLine for SecondaryAxis
            var stripLine = new NumericalStripLine()
            {
                Start = startPoint,
                Width = size,
                FillColor = AppThemeUtil.GetAppColor(color),
            };
            var axis = ((NumericalAxis)Chart.SecondaryAxis);

            axis.StripLines.Add(stripLine);
        }
        #endregion
        /// <summary>
        /// Whenever a new series then add it to the dic
        /// </summary>
        /// <param name="series"></param>
        /// <param name="seriesName"></param>
        protected virtual void OnSeriesAdded(ChartSeries series, SeriesNames seriesName)
        {
            if (!CurrentSeries.ContainsKey(seriesName))
            {
                CurrentSeries.Add(seriesName, series);
            }
        }
        protected virtual void ClearData()
        {
            // Cancels pending work first so loads do not repopulate the chart while it is being
            // cleared.
            Token?.Cancel();

            if (Chart?.Series != null)
            {
                for (int i = 0; i < Chart.Series.Count; i++)
                {
                    // Items sources are detached before the series are removed.
                    Chart.Series[i].ItemsSource = null;
                }
            }
            // Behaviors are removed, so the HasData setter adds them again on the next load.
            TrackballBehavior = null;
            Chart?.Behaviors?.Clear();
            Chart?.Series?.Clear();
            CurrentSeries.Clear();
            Chart?.Annotations?.Clear();
            ((NumericalAxis)Chart?.SecondaryAxis)?.StripLines.Clear();
        }

        /// <summary>
        /// Hook for subclasses; the default adds nothing.
        /// </summary>
        protected virtual Task AddAnnotations()
        {
            return Task.CompletedTask;
        }
        protected virtual SfChart CreateChart()
        {
            // A fresh token goes with each new chart; the date axis is horizontal and the numeric
            // axis vertical.
            Token = new CancellationTokenSource();
            Chart = new SfChart(Context); //Initializing Cartesian Chart

            Chart.PrimaryAxis = GetHorizontalAxis();
            Chart.SecondaryAxis = GetVerticalAxis();
            return Chart;
        }

        private async Task SetData()
        {
            // Replaces the token without cancelling the previous one.
            Token = new CancellationTokenSource();
            try
            {
                await AddGraphData();
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
            }
            finally
            {
                // Loading is marked finished even when AddGraphData throws; the exception is only
                // logged.
                BaseChartVm.IsLoading = false;
            }
        }
    }

    /// <summary>
    /// Dialog shown without a title at the top right. IsShow becomes true in either Show overload
    /// and false through Dismiss or OnDismiss.
    /// </summary>
    public class ChartSteupMenuAlert : MvxDialogFragment
    {
        public bool IsShow { get; set; }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var window = Dialog.Window;
            // Android requires window features to be requested before content is added, so this
            // call comes before inflation.
            window.RequestFeature(WindowFeatures.NoTitle);
            window.SetGravity(GravityFlags.Right | GravityFlags.Top);
            return this.BindingInflate(Resource.Layout.chart_card_legend_menu_layout, null);
        }
        public override void Show(Android.Support.V4.App.FragmentManager manager, string tag)
        {
            IsShow = true;
            base.Show(manager, tag);
        }

        public override int Show(Android.Support.V4.App.FragmentTransaction transaction, string tag)
        {
            IsShow = true;
            return base.Show(transaction, tag);
        }

        public override void Dismiss()
        {
            IsShow = false;
            base.Dismiss();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            IsShow = false;
            base.OnDismiss(dialog);
        }
    }

    public class CustomAreaSeries : AreaSeries
    {
        protected override SeriesRenderer GetView()
        {
            // The renderer draws on a software layer instead of the default layer type.
            var view = new SeriesRenderer(Chart.Context);
            view.SetLayerType(LayerType.Software, null);
            return view;
        }
    }

    public class CustomStackingColumnSeries : StackingColumnSeries
    {
        protected override SeriesRenderer GetView()
        {
            // Returns a renderer without changing its layer type.
            return new SeriesRenderer(Chart.Context);
        }
    }
}
