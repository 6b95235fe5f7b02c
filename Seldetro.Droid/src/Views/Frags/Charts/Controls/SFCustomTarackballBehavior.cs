/*
 * A chart trackball that draws no labels of its own and instead reports the points under it
 * through callbacks. Each label update first calls ClearTrackball, then calls TrackballMove once
 * per point that carries metadata. Lifting the finger calls ClearTrackball again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Com.Syncfusion.Charts;

namespace Seldetro.Droid.Views.Frags.Charts.Controls
{
    public class SFCustomTarackballBehavior : ChartTrackballBehavior
    {
        public Action<string, DateTime, SeriesNames, bool> TrackballMove { get;  set; }

        public Action ClearTrackball { get; set; }

        protected override void OnLabelsGenerated(List<ChartPointInfo> p0)
        {
            base.OnLabelsGenerated(p0);

            ClearTrackball?.Invoke();

            // Every chart data point must be an SFDataPoint, or Cast throws during enumeration.
            // The sequence is lazy and is enumerated again wherever it is passed.
            var dataPoints = p0.Select(p => p.ChartDataPoint).Cast<SFDataPoint>();

            foreach (var legendItem in dataPoints)
            {
                // The metadata for each point is worked out against the full set of points under
                // the trackball.
                var (displayText, date, seriesNames, isHealthLine) = ChartHelper.GetPointMetaData(legendItem, dataPoints);
                // A point with no metadata is skipped; the points after it are still reported.
                if (displayText == null && date == default && seriesNames == default && !isHealthLine)
                    continue;

                TrackballMove?.Invoke(displayText, date, seriesNames, isHealthLine);
            }
            
        }

        protected override void OnTouchUp(float p0, float p1)
        {
            base.OnTouchUp(p0, p1);
            ClearTrackball?.Invoke();
        }

        /// <summary>
        /// Left empty so that the chart's default trackball labels are not drawn.
        /// </summary>
        protected override void DrawLabel(Canvas p0, ChartPointInfo p1, RectF p2)
        {

        }
    }
}
