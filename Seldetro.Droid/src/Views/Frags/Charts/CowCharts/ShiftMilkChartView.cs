/*
 * Draws the shift milk chart. Each result series that has a legend item with the same title
 * becomes a chart series, and each date gets one marker annotation showing whether its points are
 * calculated, manual or both. The vertical axis starts at 0, and its maximum comes from the
 * largest per-date total across all series. After the series are added, the axis is rebuilt and
 * the annotations are redrawn if that total needs more room. Marker positions depend on that
 * maximum, the scale unit and the orientation, and they are moved again on configuration changes.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Enums;
using Seldetro.Core.Extensions;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using static Seldetro.Core.Infra.ExtensionMethods.LinqExtentionMethods;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.ShiftMilk;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.Views.Frags.Charts.Controls;
using Com.Syncfusion.Charts;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using Orientation = Android.Content.Res.Orientation;

#endregion

namespace Seldetro.Droid.Views.Frags.Charts.CowCharts
{
    public class ShiftMilkChartView : BaseCowChartView
    {
        /// <summary>
        /// The axis interval is chosen in GetVerticalAxis by scale unit: 10 for pounds, 5 for any
        /// other unit.
        /// </summary>
        private const int LbsMeasureInterval = 10;
        private const int KgMeasureInterval = 5;

        /// <summary>
        /// This is the side in pixels of each oval marker. Half of it is the corner radius, and
        /// landscape Y offsets subtract half of it.
        /// </summary>
        private const int MarkerSide = 30;
        private const int MarkersSpacing = 15;

        private const int MarkersSideOnChartAxis = 4;

        /// <summary>
        /// These are the hours added to a point's date to place its marker on the X axis.
        /// UpdateAnnotationsCoordinatesOnFrameChange reads the annotation's hour to tell which
        /// orientation it was placed for.
        /// </summary>
        private const int PortraitModeAnnotationSpaceHoursDifference = 8;
        private const int LandscapeModeAnnotationSpaceHoursDifference = 4;

        /// <summary>
        /// Holds the per-date sum of Y over all series. SetupSeriesMaximumsDictionary rebuilds it
        /// and GetChartVerticalMaximum reads its largest value.
        /// </summary>
        private Dictionary<DateTime, double?> _seriesMaximumsDictionary = new Dictionary<DateTime, double?>();

        private bool IsPoundScaleUnit => ChartVm.ScaleUnit == ScaleUnit.pound;

        public override GraphType GraphType => GraphType.ShiftMilkGraph;

        protected override async Task AddGraphData()
        {
            await AddShiftMilkSeries();
        }

        /// <summary>
        /// Replaces all annotations with one marker per date. Each add is posted to the chart's UI
        /// queue. An annotation without a view, as returned when Context is null, is skipped.
        /// </summary>
        protected override Task AddAnnotations()
        {
            var model = ChartVm?.GraphResult as ShiftMilkGraphResultModel;

            if (model == null)
            {
                return Task.CompletedTask;
            }

            var annotationPoints = GetAnnotationPointsDictionary(model);

            ClearAnnotations();

            foreach (var (pointModel, isMultiple) in annotationPoints)
            {
                var viewAnnotation = GetAnnotation(pointModel, isMultiple);

                if (viewAnnotation.View != null)
                {
                    Chart?.Post(() => Chart?.Annotations.Add(viewAnnotation));
                }
            }

            return Task.CompletedTask;
        }

        protected async Task AddShiftMilkSeries()
        {
            var model = ChartVm?.GraphResult as ShiftMilkGraphResultModel;

            if (model == null ||
                !(ChartVm.CurrentChartSetting?.ProtectedSetupModel is ShiftMilkSetupModel) ||
                model.Series.IsNullOrEmpty())
            {
                return;
            }

            // Series are awaited one at a time in result order. A series whose name matches no
            // legend title is not drawn.
            foreach (var seriesName in model.Series)
            {
                var legendItem = BaseChartVm.LegendItems?.FirstOrDefault(x => x.Title == seriesName.SeriesName);

                if (legendItem != null)
                {
                    var series = AddSeries(legendItem);

                    var data = await ChartHelper.GetSFDataPointAsync(seriesName.Values, seriesName.ShiftName);

                    await SetChartDataTask(seriesName.ShiftName, series, data);
                }
            }

            // This runs after every series is set, because the axis maximum depends on the totals
            // of all series.
            CheckVerticalAxisMaximumIsCorrect();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            UpdateAnnotationsCoordinatesOnFrameChange(newConfig.Orientation);
        }

        public override SFZoomBehavior AddPanAndZoomBehavior()
        {
            var sfZoomBehavior = base.AddPanAndZoomBehavior();

            // Only zooming is switched off. The other settings of the base behavior are returned
            // as they are.
            sfZoomBehavior.ZoomingEnabled = false;

            return sfZoomBehavior;
        }

        public override SFCustomTarackballBehavior AddChartTrackBallBehavior()
        {
            var trackBallBehavior = base.AddChartTrackBallBehavior();

            trackBallBehavior.LabelDisplayMode = TrackballLabelDisplayMode.GroupAllPoints;
            trackBallBehavior.ShowLabel = false;

            return trackBallBehavior;
        }

        public override NumericalAxis GetVerticalAxis()
        {
            var axis = base.GetVerticalAxis();

            var maximum = GetChartVerticalMaximum();

            axis.Minimum = 0;
            axis.Maximum = maximum;
            axis.Interval = IsPoundScaleUnit ? LbsMeasureInterval : KgMeasureInterval;

            return axis;
        }

        private void UpdateAnnotationsCoordinatesOnFrameChange(Orientation orientation)
        {
            var chartAnnotations = Chart?.Annotations;

            var model = ChartVm?.GraphResult as ShiftMilkGraphResultModel;

            if (model == null || chartAnnotations.IsNullOrEmpty())
            {
                return;
            }

            var annotationPoints = GetAnnotationPointsDictionary(model);

            foreach (var chartAnnotation in chartAnnotations)
            {
                var hours = orientation == Orientation.Portrait
                    ? PortraitModeAnnotationSpaceHoursDifference
                    : LandscapeModeAnnotationSpaceHoursDifference;

                var annotationDate = (DateTime) chartAnnotation.X1;

                // An annotation whose hour already equals the offset for the new orientation is
                // left alone. Example: a marker at 08:00 after a rotation to landscape gives 8 !=
                // 4, so it moves to its point's date plus 4 hours and gets the landscape Y.
                if (annotationDate.Hour != hours)
                {
                    // Matching is by day of year and year. If no point matches, the default pair
                    // has a null point and the annotation stays where it is.
                    var (pointModel, isMultiple) = annotationPoints.FirstOrDefault(
                        x => x.Key.Date.DayOfYear == annotationDate.DayOfYear && x.Key.Date.Year == annotationDate.Year);

                    if (pointModel != null)
                    {
                        chartAnnotation.X1 = pointModel.Date.AddHours(hours);
                        chartAnnotation.Y1 = GetAnnotationYCoordinate(isMultiple, orientation);
                    }
                }
            }
        }

        private ViewAnnotation GetAnnotation(PointModel pointModel, bool isMultiple = false)
        {
            // Any orientation other than landscape is treated as portrait here.
            var orientation = Context?.Resources?.Configuration?.Orientation == Orientation.Landscape
                ? Orientation.Landscape
                : Orientation.Portrait;

            var y = GetAnnotationYCoordinate(isMultiple, orientation);

            var annotation = new ViewAnnotation
            {
                CoordinateUnit = ChartCoordinateUnit.Axis,
                X1 = pointModel.Date.AddHours(orientation == Orientation.Portrait
                    ? PortraitModeAnnotationSpaceHoursDifference
                    : LandscapeModeAnnotationSpaceHoursDifference),
                Y1 = y,
                VerticalAlignment = ChartAnnotationAlignment.Center
            };

            // Without a Context no view can be built, so an empty annotation is returned, and
            // AddAnnotations skips it.
            if (Context == null)
            {
                return new ViewAnnotation();
            }

            // A date whose points have different types gets two stacked markers: the calculated
            // color on top, then a gap, then the manual color. The layout height of 75 equals two
            // 30-pixel markers plus the 15-pixel gap.
            if (isMultiple)
            {
                var layout = new LinearLayout(Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(
                        new LinearLayout.LayoutParams(MarkerSide, 75)),
                    Orientation = Android.Widget.Orientation.Vertical
                };

                var markerDrawableFirst = new GradientDrawable();

                markerDrawableFirst.SetSize(MarkerSide, MarkerSide);
                markerDrawableFirst.SetShape(ShapeType.Oval);
                markerDrawableFirst.SetColor(GetColorByMarkerType(LegendPointModelType.Calculated).ToArgb());
                markerDrawableFirst.SetCornerRadius(MarkerSide / 2f);

                var markerDrawableSecond = new GradientDrawable();

                markerDrawableSecond.SetSize(MarkerSide, MarkerSide);
                markerDrawableSecond.SetShape(ShapeType.Oval);
                markerDrawableSecond.SetColor(GetColorByMarkerType(LegendPointModelType.Manual).ToArgb());
                markerDrawableSecond.SetCornerRadius(MarkerSide / 2f);

                var markerFirst = new View(Context) { Background = markerDrawableFirst };
                markerFirst.LayoutParameters = new ViewGroup.LayoutParams(MarkerSide, MarkerSide);

                var markerSecond = new View(Context) { Background = markerDrawableSecond };
                markerSecond.LayoutParameters = new ViewGroup.LayoutParams(MarkerSide, MarkerSide);

                layout.AddView(markerFirst);

                layout.AddView(new View(Context) { LayoutParameters = new ViewGroup.LayoutParams(MarkerSide, MarkersSpacing) });

                layout.AddView(markerSecond);

                annotation.View = layout;
            }
            else
            {
                var markerDrawable = new GradientDrawable();

                markerDrawable.SetSize(MarkerSide, MarkerSide);
                markerDrawable.SetShape(ShapeType.Oval);
                markerDrawable.SetColor(GetColorByMarkerType(pointModel.Type).ToArgb());
                markerDrawable.SetCornerRadius(MarkerSide / 2f);

                annotation.View = new View(Context) { Background = markerDrawable };
            }

            annotation.HorizontalAlignment = ChartAnnotationAlignment.Center;

            return annotation;
        }

        /// <summary>
        /// Collapses the non-Na points of every series into one entry per date. The first point on
        /// a date is stored with false. A later point on that date with a different type replaces
        /// it and sets true, and points of the same type are ignored. Example: calculated at D in
        /// one series and manual at D in the next gives one entry, the manual point, with true.
        /// </summary>
        private Dictionary<PointModel, bool> GetAnnotationPointsDictionary(ShiftMilkGraphResultModel graphResult)
        {
            var resultDictionary = new Dictionary<PointModel, bool>();

            foreach (var point in graphResult.Series.SelectMany(series => series.Values.Where(point => point.Type != LegendPointModelType.Na)))
            {
                var resultPoint = resultDictionary.Keys.FirstOrDefault(x => x.Date == point.Date);

                if (resultPoint == null)
                {
                    resultDictionary.Add(point, false);
                }
                else if (resultPoint.Type != point.Type)
                {
                    resultDictionary.Remove(resultPoint);

                    resultDictionary.Add(point, true);
                }
            }

            return resultDictionary;
        }

        /// <summary>
        /// Calculated and manual markers take their colors from the app theme. Any other type falls
        /// back to black.
        /// </summary>
        private Color GetColorByMarkerType(LegendPointModelType type)
        {
            switch (type)
            {
                case LegendPointModelType.Calculated:
                    return AppThemeUtil.GetAppColor("#E42420");
                case LegendPointModelType.Manual:
                    return AppThemeUtil.GetAppColor("#FFBAB2");
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// Returns 190 for pounds or 85 otherwise, unless the largest per-date total reaches that
        /// value; then it returns the total rounded up plus 15. Example in kilograms: a total of
        /// 92.4 gives 93 + 15 = 108, and 80 gives 85. With no Y values the table is empty, Max
        /// returns null and the default is used.
        /// </summary>
        private double GetChartVerticalMaximum()
        {
            var defaultMaximumValue = IsPoundScaleUnit
                ? 190
                : 85;

            var model = ChartVm?.GraphResult as ShiftMilkGraphResultModel;

            if (model == null ||
                !(ChartVm.CurrentChartSetting?.ProtectedSetupModel is ShiftMilkSetupModel) ||
                model.Series.IsNullOrEmpty())
            {
                return defaultMaximumValue;
            }

            // With needUpdate true, the totals are rebuilt from the current series on every call,
            // so a changed series set is always reflected.
            SetupSeriesMaximumsDictionary(model.Series, true);

            var lastMaximumValue = _seriesMaximumsDictionary.Max(x => x.Value);

            if (lastMaximumValue.HasValue && lastMaximumValue >= defaultMaximumValue)
            {
                return Math.Ceiling(lastMaximumValue.Value) + 15;
            }
            else
            {
                return defaultMaximumValue;
            }
        }

        private void CheckVerticalAxisMaximumIsCorrect()
        {
            // If the secondary axis is not a NumericalAxis, currentMaximum is null, the comparison
            // is false and the axis is rebuilt.
            var currentVerticalAxis = Chart.SecondaryAxis as NumericalAxis;

            var currentMaximum = currentVerticalAxis?.Maximum;

            var newMaximum = GetChartVerticalMaximum();

            if (newMaximum <= currentMaximum)
            {
                return;
            }

            Chart.SecondaryAxis = GetVerticalAxis();

            // Annotations are redrawn because their Y positions are derived from the axis maximum.
            AddAnnotations();
        }

        /// <summary>
        /// Sums Y per date across all series and skips null Y. Example: 30.2 and 28.5 on one date
        /// give 58.7. With needUpdate false, an existing non-empty table is kept. The new table is
        /// built apart and then swapped in.
        /// </summary>
        private void SetupSeriesMaximumsDictionary(List<ShiftMilkGraphModel> shiftMilkSeries, bool needUpdate)
        {
            if (_seriesMaximumsDictionary.IsNotNullOrEmpty() && !needUpdate)
            {
                return;
            }

            var seriesMaximumDictionary = new Dictionary<DateTime, double?>();

            foreach (var data in shiftMilkSeries.SelectMany(series => series.Values.Where(value => value.Y.HasValue)))
            {
                if (seriesMaximumDictionary.ContainsKey(data.Date))
                {
                    var currentMaximum = seriesMaximumDictionary[data.Date];

                    seriesMaximumDictionary[data.Date] = currentMaximum + data.Y;
                }
                else
                {
                    seriesMaximumDictionary.Add(data.Date, data.Y);
                }
            }

            _seriesMaximumsDictionary = seriesMaximumDictionary;
        }

        /// <summary>
        /// A maximum of exactly 190 or 85 counts as the default axis and uses fixed values per unit
        /// and orientation; any other maximum gives a Y offset from it. Example: landscape, maximum
        /// 108, two markers gives 108 - 15 - 4 - 30 = 59. An orientation other than portrait or
        /// landscape leaves Y at 0.
        /// </summary>
        private double GetAnnotationYCoordinate(bool isMultiple, Orientation orientation = Orientation.Portrait)
        {
            var y = 0d;

            var chartMaximum = GetChartVerticalMaximum();

            var isDefaultAxis = chartMaximum.Equals(190d) || chartMaximum.Equals(85d);

            switch (orientation)
            {
                case Orientation.Portrait:
                    if (isDefaultAxis)
                    {
                        y = IsPoundScaleUnit ? 182 : 81;
                        if (isMultiple)
                        {
                            y = y - (IsPoundScaleUnit ? 10 : 5);
                        }
                    }
                    else
                    {
                        // In portrait a maximum of 108 gives 96, or 80 with two markers.
                        y = chartMaximum - 12;
                        if (isMultiple)
                        {
                            y = y - 16;
                        }
                    }

                    break;
                case Orientation.Landscape:
                    if (isDefaultAxis)
                    {
                        y = IsPoundScaleUnit ? 175 : 78;
                        if (isMultiple)
                        {
                            y -= IsPoundScaleUnit ? 20 : 8;
                        }
                    }
                    else
                    {
                        y = chartMaximum - MarkerSide / 2f - MarkersSideOnChartAxis;

                        if (isMultiple)
                        {
                            y -= 30;
                        }
                    }

                    break;
            }

            return y;
        }
    }
}
