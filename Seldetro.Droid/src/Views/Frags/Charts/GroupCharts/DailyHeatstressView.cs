/*
 * Draws the daily heat-stress group chart: average daily panting, rumination and eating from the
 * group setup model, a red threshold when the graph result has one, and the view model's
 * annotations. The zoom override replaces the base's 180-day first view with the later half of the
 * axis.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup.Group;
using Seldetro.Droid.Views.Frags.Charts.Controls;

namespace Seldetro.Droid.Views.Frags.Charts.GroupCharts
{
    public class DailyHeatstressView : BaseDailyHeatstressView
    {
        public override GraphType GraphType => GraphType.DailyHeatStress;

        protected override async Task AddGraphData()
        {
            // If the current setting's setup model is not a GroupDailyHeatStressSetupModel, no
            // series or threshold is drawn.
            if (!(BaseChartVm.CurrentChartSetting.ProtectedSetupModel is GroupDailyHeatStressSetupModel model))
                return;

            var taskList = new List<Task>();

            // Each call adds its series task to taskList for the wait at the end.
            SetChartSeries(model.Series.AverageDailyPanting, SeriesNames.AverageDailyPanting, taskList);
            SetChartSeries(model.Series.AverageDailyRumination, SeriesNames.AverageDailyRumination, taskList);
            SetChartSeries(model.Series.AverageDailyEating, SeriesNames.AverageDailyEating, taskList);

            // The threshold is optional; with no value, no line is added.
            if (BaseChartVm.GraphResult.ThresholdLine.HasValue)
                AddThreshold(BaseChartVm.GraphResult.ThresholdLine.Value, 2, "#E42420");

            if (taskList.Count > 0)
                await Task.WhenAny(taskList);
        }

        protected override async Task AddAnnotations()
        {
            await InitAnnotations(ChartVm.AnnotationWrappers.Value, true)
                            .ConfigureAwait(continueOnCapturedContext: false);
        }

        public override SFZoomBehavior AddPanAndZoomBehavior()
        {
            var zoomBehavior = base.AddPanAndZoomBehavior();
            // Runs after the base has set its 180-day window and replaces it: factor 0.5 at
            // position 0.5 shows the second half of the range.
            Chart.PrimaryAxis.ZoomFactor = 0.50;
            Chart.PrimaryAxis.ZoomPosition = 0.50;
            return zoomBehavior;
        }
    }
}
