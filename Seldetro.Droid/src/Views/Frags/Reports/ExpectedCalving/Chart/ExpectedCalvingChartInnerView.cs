using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.ExpectedCalving;
using Seldetro.Core.ViewModels.ExpectedCalving.Chart;
using Seldetro.Droid.Views.Frags.Charts;
using Com.Syncfusion.Charts;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.Reports.ExpectedCalving.Chart
{
    /// <summary>
    /// The expected calving chart: expected calvings of cows and heifers, expected dry-offs and
    /// their difference, per month, for the series turned on in the chart setup.
    /// </summary>
    public class ExpectedCalvingChartInnerView : BaseChartView
    {
        public override GraphType GraphType => GraphType.ExpectedCalving;

        public ExpectedCalvingChartViewModel ChartVm => ViewModel as ExpectedCalvingChartViewModel;

        protected override void BindViewModel()
        {
            var set = this.CreateBindingSet<ExpectedCalvingChartInnerView, ExpectedCalvingChartViewModel>();
            // The chart is made for the selected graph first, so data already loaded (the screen's
            // first tab loads before it shows) is drawn on it.
            set.Bind(this).For(v => v.SelectedGraph).To(vm => vm.SelectedGraph);
            set.Bind(this).For(v => v.HasData).To(vm => vm.HasData);
            set.Apply();
        }

        protected override DateTimeAxis GetHorizontalAxis()
        {
            IsDisplayDays = false;
            return base.GetHorizontalAxis();
        }

        public override NumericalAxis GetVerticalAxis()
        {
            var vertical = base.GetVerticalAxis();
            vertical.Minimum = 0;
            return vertical;
        }

        protected override async Task AddGraphData()
        {
            if (!(BaseChartVm.CurrentChartSetting?.ProtectedSetupModel is ExpectedCalvingSetup setup))
                return;

            // -1 means the view model found no value to scale by.
            var (yInterval, maxY) = ChartVm.HandleYAxisResolution();
            var vertical = (NumericalAxis)Chart.SecondaryAxis;
            if (yInterval > 0)
                vertical.Interval = yInterval;
            if (maxY > 0)
                vertical.Maximum = maxY;

            var taskList = new List<Task>();
            if (setup.ExpectedCalvingsCowsCalculation)
                taskList.Add(SetChartDataTask(SeriesNames.ExpectedCalvingsCowsCalculation));
            if (setup.ExpectedCalvingsHeifersCalculation)
                taskList.Add(SetChartDataTask(SeriesNames.ExpectedCalvingsHeifersCalculation));
            if (setup.ExpectedDryOffsCalculation)
                taskList.Add(SetChartDataTask(SeriesNames.ExpectedDryOffsCalculation));
            if (setup.DifferenceExpectedCalvingsAndDryOffsCalculation)
                taskList.Add(SetChartDataTask(SeriesNames.DifferenceExpectedCalvingsAndDryOffsCalculation));

            await Task.WhenAll(taskList);
        }
    }
}
