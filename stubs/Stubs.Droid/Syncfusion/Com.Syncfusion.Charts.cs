// Plain stand-in of Syncfusion Xamarin.Android SfChart (Com.Syncfusion.Charts) for running Seldetro off the phone:
// the chart, its axes, series, behaviors and annotations keep what is set on them. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

// Label and gesture events come from drawing and touch, which don't happen here.
#pragma warning disable CS0067

namespace Com.Syncfusion.Charts
{
    /// <summary>
    /// Keeps the chart's settings in plain properties and collections. Adding a series or behavior
    /// to the chart sets its Chart, and removing one clears it. Setting the primary or secondary
    /// axis swaps it in and out of Axes, and the secondary axis is marked vertical. Zoom and Reset
    /// only rewrite each axis's ZoomFactor and ZoomPosition, without raising the zoom events.
    /// </summary>
    public enum AxisElementPosition
    {
        Inside = 0,
        Outside = 1
    }

    public enum ChartCoordinateUnit
    {
        Axis = 0,
        Pixel = 1
    }

    public enum ChartAnnotationAlignment
    {
        Near = 0,
        Center = 1,
        Far = 2
    }

    public enum DateTimeIntervalType
    {
        Auto = 0,
        Days = 5
    }

    public enum ZoomMode
    {
        X = 0,
        Y = 1,
        Xy = 2
    }

    public enum TrackballLabelDisplayMode
    {
        FloatAllPoints = 0,
        NearestPoint = 1,
        GroupAllPoints = 2
    }

    public class ChartLineStyle : Java.Lang.Object
    {
        public Color StrokeColor { get; set; }

        public float StrokeWidth { get; set; }
    }

    public class ChartAxisTickStyle : ChartLineStyle
    {
    }

    public class ChartAxisLabelStyle : Java.Lang.Object
    {
        public AxisElementPosition LabelsPosition { get; set; } = AxisElementPosition.Outside;
    }

    public class ChartAxisLabel : Java.Lang.Object
    {
        public double Position { get; set; }

        public string LabelContent { get; set; }
    }

    public abstract class ChartAxis : Java.Lang.Object
    {
        public event EventHandler<LabelCreatedEventArgs> LabelCreated;

        public string Name { get; set; }

        public double ZoomFactor { get; set; } = 1;

        public double ZoomPosition { get; set; }

        public bool IsVertical { get; set; }

        public bool Inversed { get; set; }

        public float PlotOffset { get; set; }

        public bool OpposedPosition { get; set; }

        public bool ShowMajorGridLines { get; set; } = true;

        public bool ShowMinorGridLines { get; set; }

        public AxisElementPosition TickPosition { get; set; } = AxisElementPosition.Outside;

        public ChartLineStyle MajorGridLineStyle { get; set; } = new ChartLineStyle();

        public ChartAxisTickStyle MajorTickStyle { get; set; } = new ChartAxisTickStyle();

        public ChartAxisLabelStyle LabelStyle { get; set; } = new ChartAxisLabelStyle();

        public class LabelCreatedEventArgs : EventArgs
        {
            public LabelCreatedEventArgs(ChartAxisLabel axisLabel)
            {
                AxisLabel = axisLabel;
            }

            public ChartAxisLabel AxisLabel { get; }
        }
    }

    public abstract class RangeAxisBase : ChartAxis
    {
    }

    public class ChartStripLine : Java.Lang.Object
    {
        public double Start { get; set; }

        public double Width { get; set; }

        public Color FillColor { get; set; }
    }

    public class NumericalStripLine : ChartStripLine
    {
    }

    public class NumericalAxis : RangeAxisBase
    {
        public double? Minimum { get; set; }

        public double? Maximum { get; set; }

        public double? Interval { get; set; }

        public ObservableCollection<ChartStripLine> StripLines { get; } = new ObservableCollection<ChartStripLine>();
    }

    public class DateTimeAxis : RangeAxisBase
    {
        public double? Interval { get; set; }

        public bool AutoIntervalOnZoomingEnabled { get; set; } = true;

        /// <summary>The interval type the renderer picks from the visible range; nothing is laid out, so Auto.</summary>
        public DateTimeIntervalType ActualIntervalType { get; } = DateTimeIntervalType.Auto;
    }

    public class SeriesRenderer : View
    {
        public SeriesRenderer(Context context) : base(context)
        {
        }
    }

    public abstract class ChartSeries : Java.Lang.Object
    {
        public SfChart Chart { get; internal set; }

        public object ItemsSource { get; set; }

        public string Label { get; set; }

        public bool EnableAnimation { get; set; }

        public Color Color { get; set; }

        public float Alpha { get; set; } = 1;

        protected virtual SeriesRenderer GetView() => new SeriesRenderer(Chart?.Context);
    }

    public abstract class CartesianSeries : ChartSeries
    {
        public RangeAxisBase YAxis { get; set; }

        public string XBindingPath { get; set; }
    }

    public abstract class XyDataSeries : CartesianSeries
    {
        public string YBindingPath { get; set; }
    }

    public class LineSeries : XyDataSeries
    {
        public float StrokeWidth { get; set; }
    }

    public class AreaSeries : XyDataSeries
    {
        public Color StrokeColor { get; set; }

        public float StrokeWidth { get; set; }
    }

    public class StackingColumnSeries : XyDataSeries
    {
        public string GroupingLabel { get; set; }
    }

    public abstract class RangeSeriesBase : CartesianSeries
    {
        public string High { get; set; }

        public string Low { get; set; }
    }

    public class RangeAreaSeries : RangeSeriesBase
    {
        public float StrokeWidth { get; set; }
    }

    public class ChartPointInfo : Java.Lang.Object
    {
        public ChartPointInfo(object chartDataPoint)
        {
            ChartDataPoint = chartDataPoint;
        }

        public object ChartDataPoint { get; }
    }

    public abstract class ChartBehavior : Java.Lang.Object
    {
        public SfChart Chart { get; internal set; }
    }

    public class ChartTrackballBehavior : ChartBehavior
    {
        public bool ShowLabel { get; set; } = true;

        public bool ShowLine { get; set; } = true;

        public TrackballLabelDisplayMode LabelDisplayMode { get; set; }

        protected virtual void OnLabelsGenerated(List<ChartPointInfo> p0)
        {
        }

        protected virtual void OnTouchUp(float p0, float p1)
        {
        }

        protected virtual void DrawLabel(Canvas p0, ChartPointInfo p1, RectF p2)
        {
        }
    }

    public class ChartZoomPanBehavior : ChartBehavior
    {
        public ZoomMode ZoomMode { get; set; } = ZoomMode.Xy;

        public bool ZoomingEnabled { get; set; } = true;

        public float MaximumZoomLevel { get; set; } = float.NaN;

        /// <summary>Shows 1/scale of the axis range, keeping the point at origin (0..1 of the visible range) in place.</summary>
        public void Zoom(float scale, float origin, ChartAxis axis)
        {
            var factor = Math.Min(Math.Max(1 / scale, 0), 1);
            var position = axis.ZoomPosition + (axis.ZoomFactor - factor) * origin;
            axis.ZoomPosition = Math.Min(Math.Max(position, 0), 1 - factor);
            axis.ZoomFactor = factor;
        }

        /// <summary>Shows the whole range again. ResetZoom is the user's reset (a double tap), not raised by this call.</summary>
        public void Reset()
        {
            if (Chart == null)
            {
                return;
            }

            foreach (var axis in Chart.Axes)
            {
                axis.ZoomFactor = 1;
                axis.ZoomPosition = 0;
            }
        }

        protected virtual void OnScaleDelta(float manipulationX, float manipulationY, float scaleFactor)
        {
        }
    }

    public abstract class ChartAnnotation : Java.Lang.Object
    {
        public ChartCoordinateUnit CoordinateUnit { get; set; }

        public object X1 { get; set; }

        public object Y1 { get; set; }

        public string YAxisName { get; set; }

        public ChartAnnotationAlignment HorizontalAlignment { get; set; } = ChartAnnotationAlignment.Center;

        public ChartAnnotationAlignment VerticalAlignment { get; set; } = ChartAnnotationAlignment.Center;
    }

    public class ViewAnnotation : ChartAnnotation
    {
        public View View { get; set; }
    }

    public class SfChart : FrameLayout
    {
        private ChartAxis _primaryAxis;
        private RangeAxisBase _secondaryAxis;

        public SfChart(Context context) : base(context)
        {
            Init();
        }

        public SfChart(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public event EventHandler<ZoomEventArgs> ZoomStart;

        public event EventHandler<ZoomEventArgs> ZoomEnd;

        public event EventHandler<ZoomEventArgs> ResetZoom;

        public ChartAxis PrimaryAxis
        {
            get => _primaryAxis;
            set
            {
                ReplaceAxis(_primaryAxis, value);
                _primaryAxis = value;
            }
        }

        public RangeAxisBase SecondaryAxis
        {
            get => _secondaryAxis;
            set
            {
                ReplaceAxis(_secondaryAxis, value);
                _secondaryAxis = value;
                if (value != null)
                {
                    value.IsVertical = true;
                }
            }
        }

        public ObservableCollection<ChartSeries> Series { get; } = new ObservableCollection<ChartSeries>();

        public ObservableCollection<ChartBehavior> Behaviors { get; } = new ObservableCollection<ChartBehavior>();

        public ObservableCollection<ChartAnnotation> Annotations { get; } = new ObservableCollection<ChartAnnotation>();

        /// <summary>Every axis of the chart: the primary and secondary axes and the ones added.</summary>
        public ObservableCollection<ChartAxis> Axes { get; } = new ObservableCollection<ChartAxis>();

        /// <summary>The plot area; nothing is laid out, so it stays empty.</summary>
        public RectF SeriesClipRect { get; } = new RectF();

        /// <summary>Nothing is laid out, so every value sits at the start of the (empty) plot area.</summary>
        public float ValueToPoint(ChartAxis axis, double value) => axis.IsVertical ? SeriesClipRect.Bottom : SeriesClipRect.Left;

        private void Init()
        {
            Series.CollectionChanged += (s, e) => Attach<ChartSeries>(e, (series, chart) => series.Chart = chart);
            Behaviors.CollectionChanged += (s, e) => Attach<ChartBehavior>(e, (behavior, chart) => behavior.Chart = chart);
        }

        private void Attach<T>(NotifyCollectionChangedEventArgs e, Action<T, SfChart> setChart)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                return;
            }

            foreach (T item in e.OldItems ?? Array.Empty<T>())
            {
                setChart(item, null);
            }

            foreach (T item in e.NewItems ?? Array.Empty<T>())
            {
                setChart(item, this);
            }
        }

        private void ReplaceAxis(ChartAxis oldAxis, ChartAxis newAxis)
        {
            if (oldAxis != null)
            {
                Axes.Remove(oldAxis);
            }

            if (newAxis != null)
            {
                Axes.Add(newAxis);
            }
        }

        public class ZoomEventArgs : EventArgs
        {
        }
    }
}

namespace Com.Syncfusion.Charts.Enums
{
    internal static class NamespaceAnchor
    {
    }
}
