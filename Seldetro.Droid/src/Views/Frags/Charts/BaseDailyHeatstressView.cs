/*
 * Shared setup for the daily heat-stress group charts: a 420-day range with a 7-day minimum, a
 * fixed 0–800 vertical axis, no day labels on the date axis, and a first view of the latest 180
 * days.
 */
using Com.Syncfusion.Charts;

namespace Seldetro.Droid.Views.Frags.Charts
{
    public abstract class BaseDailyHeatstressView : BaseGroupChartView
    {
        protected override int MaxDays => 420;
        protected override int MinDays => 7;

        protected override DateTimeAxis GetHorizontalAxis()
        {
            // Set before the base builds the axis, so the base reads it while building the date
            // axis.
            IsDisplayDays = false;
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
            // MaxDays / MinDays is integer division, here 420 / 7 = 60, so the zoom limit is 60 ×
            // 0.5 = 30.
            if (Zoom != null)
                Zoom.MaximumZoomLevel = (float) (MaxDays / MinDays * 0.5);
            // Factor 180 / 420 ≈ 0.43 at position 1 − 0.43 ≈ 0.57 shows the last 180 days of the
            // axis.
            Chart.PrimaryAxis.ZoomFactor = (float) 180 / MaxDays;
            Chart.PrimaryAxis.ZoomPosition = 1 - (float) 180 / MaxDays;
            return zoomBehavior;
        }
    }
}
