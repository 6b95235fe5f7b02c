/*
 * Plots the branch-level heat stress chart by reusing the routine heat stress view, with a fixed
 * vertical axis, three daily-average series and no annotations.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup.Branch;
using Seldetro.Droid.Views.Frags.Charts.GroupCharts;
using Com.Syncfusion.Charts;

namespace Seldetro.Droid.Views.Frags.Charts.BranchCharts
{
    public class BranchRoutineHeatStressView : RoutineHeatStressView
    {
        public override GraphType GraphType => GraphType.BranchHeatStressGraph;

        /// <summary>
        /// The axis runs from 0 to 600 in steps of 50, which gives 13 labels: 0, 50, … 600.
        /// </summary>
        public override NumericalAxis GetVerticalAxis()
        {
            var axes = base.GetVerticalAxis();
            axes.Maximum = 600;
            axes.Minimum = 0;
            axes.Interval = 50;
            return axes;
        }

        protected override async Task AddGraphData()
        {
            // Nothing is drawn unless the current setup model is a BranchHeatStressSetupModel.
            if (BaseChartVm.CurrentChartSetting.ProtectedSetupModel is not BranchHeatStressSetupModel model)
                return;
            
            var taskList = new List<Task>();
            
            SetChartSeries(model.Series.AverageDailyRumination, SeriesNames.AverageDailyRumination, taskList);
            SetChartSeries(model.Series.AverageDailyEating, SeriesNames.AverageDailyEating, taskList);
            SetChartSeries(model.Series.AverageDailyPanting, SeriesNames.AverageDailyPanting, taskList);


            // WhenAny completes as soon as the first series task finishes; the remaining tasks
            // keep running.
            if (taskList.Count > 0)
                await Task.WhenAny(taskList);
        }

        protected override Task AddAnnotations()
        {
            return Task.CompletedTask;
        }
    }
}
