/*
 * Supplies the heat stress settings for a branch chart: its graph type, a comma-joined list of
 * selected series names, the legend items and the setup rows for average daily panting, rumination
 * and eating. All three builders read the same ProtectedSetupModel and its Series. When either is
 * null, each builder returns null, returns early or gives an empty list. The three methods list
 * the series in different orders. The legend draws eating as a borderless area.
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
    [Versioning(ViewModelType.BranchHeatStressSettingViewModel, "1.0")]
    public class BranchHeatStressSettingViewModel : ChartSettingViewModel<BranchHeatStressSetupModel>
    {
        #region ChartSetting        

        public override GraphType ChartGraphType => GraphType.BranchHeatStressGraph;

        public override string GetSelectedSeriesString()
        {
            // Starts as null, and C# treats a null string as empty in +=, so the first name needs
            // no special case. With nothing selected, the method returns null rather than an empty
            // string.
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

            if (ProtectedSetupModel.Series.AverageDailyEating.IsSelected)
            {
                seriesStr += $"{SeriesNames.AverageDailyEating},";
            }

            if (ProtectedSetupModel.Series.AverageDailyPanting.IsSelected)
            {
                // Panting is appended last and has no trailing comma. With rumination and panting
                // selected, the result is "<rumination>,<panting>".
                seriesStr += $"{SeriesNames.AverageDailyPanting}";
            }

            return seriesStr;
        }

        public override void BuildLegend()
        {
            var legendItems = new List<ChartLegendItem>();

            // Returning here skips the assignment at the end, so whatever legend was set before
            // stays in place.
            if (ProtectedSetupModel == null || ProtectedSetupModel.Series == null)
            {
                return;
            }

            ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.AverageDailyPanting,
                SeriesNames.AverageDailyPanting);
            ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.AverageDailyRumination,
                SeriesNames.AverageDailyRumination);
            // Eating does not go through AddChartLegend. Its item is built by hand, only when
            // ShowInLegend is set, and restyled as an area series with zero stroke thickness.
            if (ProtectedSetupModel.Series.AverageDailyEating.ShowInLegend)
            {
                var legendItem = ChartHelper.GetChartLegendItem(SeriesNames.AverageDailyEating);
                legendItem.IconName = "graph_series_area";
                legendItem.Setting.SeriesType = SeriesTypes.Area;
                legendItem.Setting.StrokeThickness = 0;
                legendItems.Add(legendItem);
            }

            LegendItems = legendItems;
        }

        public override List<SetupInfoWrapper> GetSeriesInfoWrapper()
        {
            var result = new List<SetupInfoWrapper>();

            if (ProtectedSetupModel != null && ProtectedSetupModel.Series != null)
            {
                // Rows are appended in the order panting, rumination, eating, each with its text
                // resource, icon name and colour.
                GetSetupInfoWrapper(result, ProtectedSetupModel.Series.AverageDailyPanting, GetTextSource("CowChartSetupView_SeriesAverageDailyPanting"), "graph_series_area", "#E42420");
                GetSetupInfoWrapper(result, ProtectedSetupModel.Series.AverageDailyRumination, GetTextSource("CowChartSetupView_SeriesAverageDailyRumination"), "graph_series_area", "#AA64AA");
                GetSetupInfoWrapper(result, ProtectedSetupModel.Series.AverageDailyEating, GetTextSource("CowChartSetupView_SeriesAverageDailyEating"), "graph_series_line", "#56BFB4");

            }

            return result;
        }

        #endregion
    }
}
