/*
 * Draws the finishing group daily heat-stress chart in the same way as the daily heat-stress view,
 * from its own setup model type. It keeps the base's first view of the latest 180 days.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup.Group;
using Seldetro.Droid.Views.Frags.Charts.Controls;

namespace Seldetro.Droid.Views.Frags.Charts.GroupCharts
{
    public class FinishingDailyHeatstressView : BaseDailyHeatstressView
    {
        public override GraphType GraphType => GraphType.FinishingGroupDailyHeatStressGraph;

        protected override async Task AddGraphData()
        {
            // A setup model of any other type leaves the chart empty.
            if (!(BaseChartVm.CurrentChartSetting.ProtectedSetupModel is FinishingGroupDailyHeatStressSetupModel model))
                return;

            var taskList = new List<Task>();

            SetChartSeries(model.Series.AverageDailyPanting, SeriesNames.AverageDailyPanting, taskList);
            SetChartSeries(model.Series.AverageDailyRumination, SeriesNames.AverageDailyRumination, taskList);
            SetChartSeries(model.Series.AverageDailyEating, SeriesNames.AverageDailyEating, taskList);

            if (BaseChartVm.GraphResult.ThresholdLine.HasValue)
                AddThreshold(BaseChartVm.GraphResult.ThresholdLine.Value, 2, "#E42420");

            // Returns once the first of the three series tasks completes.
            if (taskList.Count > 0)
                await Task.WhenAny(taskList);
        }

        protected override async Task AddAnnotations()
        {
            // ConfigureAwait(false) lets the method resume off the captured context; nothing runs
            // after the await.
            await InitAnnotations(ChartVm.AnnotationWrappers.Value, true)
                            .ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
