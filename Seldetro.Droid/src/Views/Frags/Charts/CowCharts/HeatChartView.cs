/*
 * Fills the cow heat chart in the same order as the health chart: right axis, temperature series,
 * loading flag off, four optional series, event annotations, then the collected series tasks
 * awaited together. It also switches the legend on or off from the zoom value the chart reports.
 */
#region Using Directives

using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Runtime;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup.Cow;
using Com.Syncfusion.Charts;
using Com.Syncfusion.Charts.Enums;

#endregion

namespace Seldetro.Droid.Views.Frags.Charts.CowCharts
{
    public class HeatChartView : BaseCowChartView
    {
        public override GraphType GraphType => GraphType.ReproductionGraph;

        protected override async Task AddGraphData()
        {
            // Nothing is drawn when there is no result series or the setup is not a heat setup.
            // There is no cancellation check or exception handler here, so errors reach the
            // caller.
            if (
                BaseChartVm.GraphResult?.Series == null ||
                !(BaseChartVm.CurrentChartSetting.ProtectedSetupModel is HeatSetupModel model))
            {
                return;
            }

            var taskList = new List<Task>();

            AddRightAxis();

            await SetChartDataTask(SeriesNames.TempVeilAvgDailyCow, null);

            ChartVm.IsLoading = false;

            SetChartSeries(model.Series.ActivityChange, SeriesNames.ActivityChange, taskList);
            SetChartSeries(model.Series.Rumination24Hours, SeriesNames.Rumination24Hours, taskList);
            SetChartSeries(model.Series.ConductivityChange, SeriesNames.ConductivityChange, taskList);
            SetChartSeries(model.Series.MilkChangePercentage, SeriesNames.MilkChangePercentage, taskList);


            await InitAnnotations(ChartVm.AnnotationWrappers.Value, model.Events.IsSelected);

            if (taskList.Count > 0)
            {
                await Task.WhenAll(taskList);
            }
        }

        public override void ChangeZoom(float p0, float p1, ChartAxis p2)
        {
            base.ChangeZoom(p0, p1, p2);

            // The base zoom handling runs first. A first argument of 12 then shows the legend, and
            // 9.5 hides it.
            if (p0 >= 10)
            {
                ShowBarSeries();
            }
            else
            {
                HideBarSeries();
            }
        }

        private void ShowBarSeries()
        {
            ChartVm.SetLegend(true);
        }

        private void HideBarSeries()
        {
            ChartVm.SetLegend(false);
        }
    }
}
