// Plain stand-in of Syncfusion Xamarin.Android SfLinearGauge (Com.Syncfusion.Gauges.SfLinearGauge) for running
// Seldetro off the phone: the gauge, its scales, ranges and annotations keep what is set on them. Nothing is drawn.
using System.Collections.ObjectModel;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Syncfusion.Gauges.SfLinearGauge
{
    public enum LinearScaleDirection
    {
        Forward = 0,
        Backward = 1,
        LeftToRight = 2,
        DirectionLeftRight = 3
    }

    public enum ViewAlignment
    {
        Near = 0,
        Center = 1,
        Far = 2
    }

    public enum CornerRadiusType
    {
        Bottom = 3
    }

    public class LinearLabel : Java.Lang.Object
    {
    }

    public class GaugeGradientStop : Java.Lang.Object
    {
        public double Value { get; set; }

        public int Color { get; set; }
    }

    public class LinearRange : Java.Lang.Object
    {
        public double StartValue { get; set; }

        public double EndValue { get; set; }

        public double StartWidth { get; set; }

        public double EndWidth { get; set; }

        public double Offset { get; set; }

        public int Color { get; set; }

        public ObservableCollection<GaugeGradientStop> GradientStops { get; set; } = new ObservableCollection<GaugeGradientStop>();
    }

    public class LinearScale : Java.Lang.Object
    {
        public double Minimum { get; set; }

        public double Maximum { get; set; } = 100;

        public double Interval { get; set; }

        public double Offset { get; set; }

        public double ScaleBarSize { get; set; }

        public int ScaleBarColor { get; set; }

        public bool ShowTicks { get; set; } = true;

        public bool ShowLabels { get; set; } = true;

        public double CornerRadius { get; set; }

        public CornerRadiusType CornerRadiusType { get; set; }

        public LinearScaleDirection ScaleDirection { get; set; }

        public ObservableCollection<LinearRange> Ranges { get; } = new ObservableCollection<LinearRange>();
    }

    public class LinearGaugeAnnotation : Java.Lang.Object
    {
        public double ScaleValue { get; set; }

        public ViewAlignment HorizontalViewAlignment { get; set; } = ViewAlignment.Center;

        public View View { get; set; }

        public PointF ViewMargin { get; set; } = new PointF(0, 0);
    }

    public class SfLinearGauge : FrameLayout
    {
        private Orientation _orientation = Orientation.Horizontal;

        public SfLinearGauge(Context context) : base(context)
        {
        }

        public SfLinearGauge(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public enum Orientation
        {
            Horizontal = 0,
            Vertical = 1
        }

        public LinearLabel Header { get; set; }

        public ObservableCollection<LinearScale> Scales { get; } = new ObservableCollection<LinearScale>();

        public ObservableCollection<LinearGaugeAnnotation> Annotations { get; } = new ObservableCollection<LinearGaugeAnnotation>();

        public void SetOrientation(Orientation orientation) => _orientation = orientation;

        public Orientation GetOrientation() => _orientation;

        /// <summary>Redraws the gauge from its scales and annotations; nothing is drawn here.</summary>
        public void RefreshGauge()
        {
        }
    }
}
