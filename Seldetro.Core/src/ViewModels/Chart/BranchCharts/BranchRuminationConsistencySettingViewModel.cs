/*
 * Supplies the settings for the branch rumination consistency chart: its graph type, the selected
 * series as a comma-joined name list, the legend items and the setup rows for average daily
 * rumination and its variability. Each method reads ProtectedSetupModel.Series and stops early
 * when the model or Series is null. In all three lists the average comes first and the variability
 * second.
 */
using System.Collections.Generic;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Chart.Setup.Branch;

namespace Seldetro.Core.ViewModels.Chart.BranchCharts
{
    [Versioning(ViewModelType.BranchRuminationConsistencySettingViewModel, "1.0")]
    public class BranchRuminationConsistencySettingViewModel : ChartSettingViewModel<BranchRuminationConsistencySetupModel>
    {
        #region ChartSetting       

        public override GraphType ChartGraphType => GraphType.BranchConsistencyGraph;

        public override string GetSelectedSeriesString()
        {
            // Begins as null, so a missing setup model and an empty selection both give null. Each
            // selected name is followed by a comma: with both selected, the result is
            // "<average>,<variability>,".
            var seriesStr = default(string);

            if (ProtectedSetupModel == null || ProtectedSetupModel.Series == null)
            {
                return null;
            }

            //series
            if (ProtectedSetupModel.Series.AverageDailyRumination.IsSelected)
            {
                seriesStr += $"{SeriesNames.AverageDailyRumination},";
            }

            if (ProtectedSetupModel.Series.VariabilityOfDailyRumination.IsSelected)
            {
                seriesStr += $"{SeriesNames.VariabilityOfDailyRumination},";
            }

            return seriesStr;
        }

        public override void BuildLegend()
        {
            var legendItems = new List<ChartLegendItem>();

            // The early return skips the assignment below, so any legend set earlier is kept.
            if (ProtectedSetupModel == null || ProtectedSetupModel.Series == null)
            {
                return;
            }

            ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.AverageDailyRumination,
                SeriesNames.AverageDailyRumination);
            ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.VariabilityOfDailyRumination,
                SeriesNames.VariabilityOfDailyRumination);

            LegendItems = legendItems;
        }

        public override List<SetupInfoWrapper> GetSeriesInfoWrapper()
        {
            // An empty list comes back when the setup model or its Series is missing.
            var result = new List<SetupInfoWrapper>();

            if (ProtectedSetupModel != null && ProtectedSetupModel.Series != null)
            {
                // Both entries share one colour; the variability row carries its legend's label.
                GetSetupInfoWrapper(result, ProtectedSetupModel.Series.AverageDailyRumination, GetTextSource("CowChartSetupView_SeriesAverageDailyRumination"), "graph_series_area", "#D9BDD7");
                GetSetupInfoWrapper(result, ProtectedSetupModel.Series.VariabilityOfDailyRumination, GetTextSource("GroupChartView_LegendRuminationVariability"), "graph_series_area", "#D9BDD7");

            }

            return result;
        }

        #endregion
    }
}
