/*
 * Draws the group routine activity chart in stages: the average activity series, then the raw
 * activity series, then a band between the lower and upper standard-deviation series. Each stage
 * is awaited before the next starts. A missing legend item or series ends the method and leaves
 * the earlier stages drawn. The vertical axis runs from 0 to 120 in steps of 10, and the first
 * view is the later half of the axis.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Droid.Views.Frags.Charts.Controls;

namespace Seldetro.Droid.Views.Frags.Charts.GroupCharts
{
    public class RoutineActivityView : BaseGroupChartView
    {
        public override GraphType GraphType => GraphType.RoutineActivity;

        protected override int MaxDays => 48;
        protected override int MinDays => 8;

        public override Com.Syncfusion.Charts.NumericalAxis GetVerticalAxis()
        {
            var vertical = base.GetVerticalAxis();
            vertical.Minimum = 0;
            vertical.Maximum = 120;
            vertical.Interval = 10;
            return vertical;
        }

        protected override async Task AddGraphData()
        {
            var taskList = new List<Task>();

            var task = SetChartDataTask(SeriesNames.GroupRoutineAverageActivityCalculation);
            taskList.Add(task);
            // Awaited at once, so the average is drawn before loading is cleared.
            await task;

            BaseChartVm.IsLoading = false;

            var chartLegendItem = ChartHelper.GetChartLegendItem(SeriesNames.GroupRoutineActivityCalculation);
            // With no legend item, or no matching series in the graph result, only the average is
            // shown.
            if (chartLegendItem == null)
                return;

            var serie = BaseChartVm.GraphResult.Series.FirstOrDefault(s => s.SeriesName == SeriesNames.GroupRoutineActivityCalculation);
            if (serie == null)
                return;

            // The raw series is added from its legend item, and its values are converted to chart
            // data points before they are assigned.
            var series = AddSeries(chartLegendItem);
            var sfDataPoints = await ChartHelper.GetSFDataPointAsync(serie.Values, SeriesNames.GroupRoutineActivityCalculation);
            task = SetChartDataTask(SeriesNames.GroupRoutineActivityCalculation, series, sfDataPoints);
            taskList.Add(task);

            await task;

            BaseChartVm.IsLoading = false;

            var maxThresholdSerie = BaseChartVm.GraphResult.Series.FirstOrDefault(s => s.SeriesName == SeriesNames.GroupRoutineSTDUpperActivityCalculation);
            var minThresholdSerie = BaseChartVm.GraphResult.Series.FirstOrDefault(s => s.SeriesName == SeriesNames.GroupRoutineSTDLowerActivityCalculation);

            // The band needs both bounds; if either is missing, only the two lines remain.
            if (maxThresholdSerie == null || minThresholdSerie == null)
                return;

            // Lower values come first and upper second, and the band takes the lower series' name.
            await CreateRangeAreaSeries(minThresholdSerie.Values, maxThresholdSerie.Values, SeriesNames.GroupRoutineSTDLowerActivityCalculation);

            if (taskList.Count > 0)
                await Task.WhenAny(taskList);
        }

        public override SFZoomBehavior AddPanAndZoomBehavior()
        {
            var zoomBehavior = base.AddPanAndZoomBehavior();
            // Replaces the base window: factor 0.5 at position 0.5 shows the second half of the
            // range.
            Chart.PrimaryAxis.ZoomFactor = 0.50;
            Chart.PrimaryAxis.ZoomPosition = 0.50;
            return zoomBehavior;
        }

        protected override async Task AddAnnotations()
        {
            await InitAnnotations(ChartVm.AnnotationWrappers.Value, true)
                            .ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
