/*
 * Draws the group routine heat-stress chart from a GroupHeatStressSetupModel. It shows current
 * rumination, eating and panting on a 0–100 axis in steps of 10, loads annotations, and opens on
 * the later half of the axis. No threshold line is added.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup.Group;
using Seldetro.Droid.Views.Frags.Charts.Controls;

namespace Seldetro.Droid.Views.Frags.Charts.GroupCharts
{
    public class RoutineHeatStressView : BaseGroupChartView
    {
        public override GraphType GraphType => GraphType.RoutineHeatStress;

        protected override int MaxDays => 48;
        protected override int MinDays => 8;

        public override Com.Syncfusion.Charts.NumericalAxis GetVerticalAxis()
        {
            var vertical = base.GetVerticalAxis();
            vertical.Maximum = 100;
            vertical.Minimum = 0;
            vertical.Interval = 10;
            return vertical;
        }

        protected override async Task AddGraphData()
        {
            // Any other setup model type leaves the chart with no series.
            if (!(BaseChartVm.CurrentChartSetting.ProtectedSetupModel is GroupHeatStressSetupModel model))
                return;

            var taskList = new List<Task>();
            // Each call adds its series task to taskList, in the order rumination, eating,
            // panting.
            SetChartSeries(model.Series.CurrentRumination, SeriesNames.CurrentRumination, taskList);
            SetChartSeries(model.Series.CurrentEating, SeriesNames.CurrentEating, taskList);
            SetChartSeries(model.Series.CurrentPanting, SeriesNames.CurrentPanting, taskList);

            // Waits only until the first series task completes.
            if (taskList.Count > 0)
                await Task.WhenAny(taskList);
        }

        public override SFZoomBehavior AddPanAndZoomBehavior()
        {
            var zoomBehavior = base.AddPanAndZoomBehavior();
            // Factor 0.5 at position 0.5 shows half of the range, starting at the midpoint.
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
