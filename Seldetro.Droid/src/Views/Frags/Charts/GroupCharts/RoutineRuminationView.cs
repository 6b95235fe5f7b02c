/*
 * Draws the group routine rumination chart: the raw rumination series, the average rumination
 * series, and a band between the lower and upper standard-deviation series, on a 0–120 axis.
 * Unlike the activity view, the raw series is added before its values are looked up, and its data
 * task runs while the average is drawn. A missing legend item, series or bound stops the method at
 * that point.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Droid.Views.Frags.Charts.Controls;

namespace Seldetro.Droid.Views.Frags.Charts.GroupCharts
{
    public class RoutineRuminationView : BaseGroupChartView
    {
        public override GraphType GraphType => GraphType.RoutineRumination;

        protected override int MaxDays => 48;
        protected override int MinDays => 8;

        public override Com.Syncfusion.Charts.NumericalAxis GetVerticalAxis()
        {
            var vertical = base.GetVerticalAxis();
            vertical.Maximum = 120;
            vertical.Minimum = 0;
            return vertical;
        }

        protected override async Task AddGraphData()
        {
            var taskList = new List<Task>();
            var chartLegendItem = ChartHelper.GetChartLegendItem(SeriesNames.GroupRoutineRuminationCalculation);
            if (chartLegendItem == null)
                return;

            // The series is added before the graph result is searched; when no matching series is
            // found, it stays without data.
            var series = AddSeries(chartLegendItem);

            var serie = BaseChartVm.GraphResult.Series.FirstOrDefault(s => s.SeriesName == SeriesNames.GroupRoutineRuminationCalculation);
            if (serie == null)
                return;

            var sfDataPoints = await ChartHelper.GetSFDataPointAsync(serie.Values, SeriesNames.GroupRoutineRuminationCalculation);
            // Not awaited here; this task runs while the average series is set below.
            var task = SetChartDataTask(SeriesNames.GroupRoutineRuminationCalculation, series, sfDataPoints);
            taskList.Add(task);

            // Loading is cleared once the average is in place, whether or not the raw series task
            // has finished.
            await SetChartDataTask(SeriesNames.GroupRoutineAverageRuminationCalculation);
            BaseChartVm.IsLoading = false;

            var maxThresholdSerie = BaseChartVm.GraphResult.Series.FirstOrDefault(s => s.SeriesName == SeriesNames.GroupRoutineSTDUpperRuminationCalculation);
            var minThresholdSerie = BaseChartVm.GraphResult.Series.FirstOrDefault(s => s.SeriesName == SeriesNames.GroupRoutineSTDLowerRuminationCalculation);

            // Both bounds are needed for the band.
            if (maxThresholdSerie == null || minThresholdSerie == null)
                return;

            // Lower values come first and upper second, and the band takes the lower series' name.
            await CreateRangeAreaSeries(minThresholdSerie.Values, maxThresholdSerie.Values, SeriesNames.GroupRoutineSTDLowerRuminationCalculation);

            // The list holds only the raw series task, so this waits for that task to finish.
            if (taskList.Count > 0)
                await Task.WhenAny(taskList);
        }

        public override SFZoomBehavior AddPanAndZoomBehavior()
        {
            var zoomBehavior = base.AddPanAndZoomBehavior();
            // Factor 0.5 at position 0.5 shows the second half of the range.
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
