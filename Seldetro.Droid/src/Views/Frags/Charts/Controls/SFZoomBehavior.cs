/*
 * A pinch-zoom behaviour that works out the zoom for each axis itself and reports it through
 * ZoomChange before applying it. For each axis that CanZoom accepts, the current scale comes from
 * the axis ZoomFactor, is multiplied by the pinch factor, and is capped by MaximumZoomLevel.
 * GetOrigin turns the touch point into the fraction along the axis that the zoom centres on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Seldetro.Core.Infra.ExtensionMethods;
using Com.Syncfusion.Charts;

namespace Seldetro.Droid.Views.Frags.Charts.Controls
{
    public class SFZoomBehavior : ChartZoomPanBehavior
    {
        public Action<float, float, ChartAxis> ZoomChange { get; set; }
        protected override void OnScaleDelta(float manipulationX, float manipulationY, float scaleFactor)
        {
            base.OnScaleDelta(manipulationX, manipulationY, scaleFactor);

            var width = Chart.SeriesClipRect.Width();
            var height = Chart.SeriesClipRect.Height();

            foreach (var chartAxis in Chart.Axes)
            {
                if (!CanZoom(chartAxis))
                    continue;

                var zoomFactor = chartAxis.ZoomFactor;

                // The current scale is 1/ZoomFactor with ZoomFactor clamped to 0..1, and never
                // below 1. For example, ZoomFactor 0.5 gives 2, and with scaleFactor 1.1 that
                // becomes 2.2, which a MaximumZoomLevel of 2 then caps to 2.
                var scale = (float)Math.Max(1 / MinMax(zoomFactor, 0, 1), 1);

                scale *= scaleFactor;

                // A NaN MaximumZoomLevel means there is no cap.
                if (!float.IsNaN(MaximumZoomLevel))
                    scale = scale <= MaximumZoomLevel ? scale : MaximumZoomLevel;

                var origin = GetOrigin(manipulationX, manipulationY, width, height, chartAxis);
                  ZoomChange?.Invoke(scale, origin, chartAxis);
                this.Zoom(scale, origin, chartAxis);
            }
        }

        /// <summary>
        /// Reads the chart's non-public RegisteredSeries and IsActualTransposed by reflection. When
        /// the axis's first series is transposed, the roles swap, so a horizontal axis zooms in Y
        /// or Xy mode. Otherwise vertical axes zoom in Y or Xy and horizontal axes in X or Xy. If
        /// reflection finds nothing, the axis is handled as not transposed.
        /// </summary>
        private bool CanZoom(ChartAxis chartAxis)
        {
            if (!ZoomingEnabled)
                return false;

            var registeredSeries = typeof(ChartAxis)?.GetProperty("RegisteredSeries", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(chartAxis, null) as List<ChartSeries>;
            var property = typeof(ChartSeries)?.GetProperty("IsActualTransposed", BindingFlags.NonPublic | BindingFlags.Instance);
            var isActualTransposed = property != null && registeredSeries.IsNotNullOrEmpty() && registeredSeries != null && (bool)property.GetValue(registeredSeries[0], null);

            if ((registeredSeries?.Count > 0 && registeredSeries[0] != null) && isActualTransposed)
            {
                if ((!chartAxis.IsVertical && (ZoomMode == ZoomMode.Y || ZoomMode == ZoomMode.Xy)) ||
                    (chartAxis.IsVertical && (ZoomMode == ZoomMode.X || ZoomMode == ZoomMode.Xy)))
                {
                    return true;
                }
            }
            else if ((chartAxis.IsVertical && (ZoomMode == ZoomMode.Y || ZoomMode == ZoomMode.Xy)) ||
                     (!chartAxis.IsVertical && (ZoomMode == ZoomMode.X || ZoomMode == ZoomMode.Xy)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Horizontal example: width 400, PlotOffset 0, manipulationX 100 gives 0.25, or 0.75 when
        /// inversed. Vertical positions count from the top, so height 200 and manipulationY 50 give
        /// 1 - 0.25 = 0.75 unless inversed.
        /// </summary>
        private static float GetOrigin(float manipulationX, float manipulationY, float width, float height, ChartAxis chartAxis)
        {
            float origin;
            if (!chartAxis.IsVertical)
            {
                origin = (float)(chartAxis.Inversed ? (1 - ((manipulationX - chartAxis.PlotOffset) / width)) : (manipulationX - chartAxis.PlotOffset) / width);
            }
            else
            {
                origin = chartAxis.Inversed ? ((manipulationY - chartAxis.PlotOffset) / height) : (1 - (manipulationY - chartAxis.PlotOffset) / height);
            }

            return origin;
        }

        /// <summary>
        /// Clamps the value into min..max; a value above max returns max.
        /// </summary>
        private double MinMax(double value, double min, double max)
        {
            if (value > max)
                return max;
            return value < min ? min : value;
        }
    }
}
