/*
 * Fills the cow health chart. It first checks that loading was not cancelled and that a health
 * setup and result series exist. It then adds the right axis, loads the temperature series, turns
 * the loading flag off, starts four optional series and adds the event annotations. Series tasks
 * collected in one shared list are awaited together at the end.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Runtime;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup.Cow;
using Com.Syncfusion.Charts;
using Seldetro.Core.Extensions;

#endregion

namespace Seldetro.Droid.Views.Frags.Charts.CowCharts
{
    public class HealthChartView : BaseHealthChartView
    {
        public override GraphType GraphType => GraphType.HealthGraph;

        protected override async Task AddGraphData()
        {
            try
            {
                if (Token.IsCancellationRequested ||
                    ChartVm.GraphResult?.Series == null ||
                    !(ChartVm.CurrentChartSetting.ProtectedSetupModel is HealthSetupModel model))
                {
                    return;
                }

                var taskList = new List<Task>();

                AddRightAxis();

                // This series is awaited before IsLoading is cleared, so loading ends only once it
                // is set.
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
            catch (Exception e)
            {
                // Errors are logged here and not rethrown, so a failure can leave the chart partly
                // filled.
                LogService.HandleException(e);
            }
        }
    }
}
