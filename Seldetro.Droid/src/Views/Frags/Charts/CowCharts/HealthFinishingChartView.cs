/*
 * Builds the finishing-period health chart for a cow. AddGraphData adds the right axis, awaits the
 * threshold data and clears the loading flag. It then starts the health band, the health threshold
 * line and the activity trend series, awaits the annotations, and finally waits for all series
 * tasks. Exceptions are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup.Cow;
using Seldetro.Core.ViewModels.Cards;
using Com.Syncfusion.Charts;
using Java.Util;

namespace Seldetro.Droid.Views.Frags.Charts.CowCharts
{
    public class HealthFinishingChartView : BaseHealthChartView
    {
        public override GraphType GraphType => GraphType.FinishingHealthGraph;

        protected override async Task AddGraphData()
        {
            try
            {
                // Stops early when the load is cancelled, no graph result or series exist, or the
                // setup model is not a HealthFinishingSetupModel.
                if (Token.IsCancellationRequested || ChartVm.GraphResult == null || ChartVm.GraphResult.Series == null || ChartVm.CurrentChartSetting.ProtectedSetupModel is not HealthFinishingSetupModel model)
                    return;

                var taskList = new List<Task>();

                AddRightAxis();

                await SetChartDataTask(SeriesNames.Threshold);

                // The loading indicator is cleared once threshold data is in place, before the
                // remaining series finish.
                ChartVm.IsLoading = false;

                taskList.Add(AddHealthSeries());
                taskList.Add(AddHealthThresholdSeries());

                SetChartSeries(model.Series.ActivityTrend, SeriesNames.ActivityTrend, taskList);


                // Annotations are awaited while the series tasks are still running; the Events
                // selection decides whether they are shown.
                await InitAnnotations(ChartVm.AnnotationWrappers.Value, model.Events.IsSelected);

                if (taskList.Count > 0)
                    await Task.WhenAll(taskList);
            }
            catch (Exception e)
            {
                LogService.HandleException(e);
            }
        }

        /// <summary>
        /// Runs on the thread pool and logs its own exceptions, so the returned task does not fault
        /// because of them. The band's upper values come from HealthUpper and its lower values from
        /// the result series with the same name; if there is no such series, null lower values are
        /// passed.
        /// </summary>
        Task AddHealthSeries()
        {
            return Task.Run(async () =>
            {
                try
                {
                    if (Token.IsCancellationRequested || ChartVm.GraphResult == null || ChartVm.GraphResult.Series == null || ChartVm.HealthUpper == null || ChartVm.HealthUpper.Values == null)
                        return;

                    var upperSeries = ChartVm.HealthUpper;

                    var lowerSeries =
                        ChartVm.GraphResult.Series.FirstOrDefault(s => s.SeriesName == upperSeries.SeriesName);

                    await CreateRangeAreaSeries(upperSeries.Values, lowerSeries?.Values,
                        upperSeries.SeriesName);
                }
                catch (Exception e)
                {
                    LogService.HandleException(e);
                }

            });
        }

        /// <summary>
        /// Has no try block of its own, so its exceptions surface through WhenAll and are logged by
        /// the catch in AddGraphData.
        /// </summary>
        async Task AddHealthThresholdSeries()
        {
            var legendItem = ChartHelper.GetChartLegendItem(SeriesNames.Health);

            if (Token.IsCancellationRequested || ChartVm.GraphResult == null || ChartVm.GraphResult.Series == null || legendItem == null)
                return;

            var series = ChartVm.GraphResult.Series
                .FirstOrDefault(s => s.SeriesName == SeriesNames.HealthThreshold);

            if (series == null)
                return;

            // The threshold line is styled with the Health legend item but filled with
            // HealthThreshold data.
            var healthSeries = AddSeries(legendItem);

            var chartData = await ChartHelper.GetSFDataPointAsync(series.Values, SeriesNames.HealthThreshold);

            await SetChartDataTask(SeriesNames.HealthThreshold, healthSeries, chartData);
        }
    }
}
