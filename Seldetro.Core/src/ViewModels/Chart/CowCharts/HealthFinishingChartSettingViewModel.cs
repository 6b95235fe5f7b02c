/*
 * Supplies the settings for a cow finishing-health chart. It covers four series (finishing health
 * index, young stock health index, daily rumination and activity trend) plus the events setup. The
 * legend and the setup rows list the series from the finishing index down to the activity trend.
 * The selected-series string runs the other way and ends with events. Each health index also pulls
 * the health threshold name into the string. All three methods need ProtectedSetupModel and its
 * Series; otherwise they give an empty legend, null or an empty list.
 */
using System.Collections.Generic;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Chart.Setup.Cow;

namespace Seldetro.Core.ViewModels.Chart.CowCharts
{
    [Versioning(ViewModelType.HealthFinishingChartSettingViewModel, "1.0")]
    public class HealthFinishingChartSettingViewModel : ChartSettingViewModel<HealthFinishingSetupModel>
    {
        #region ChartSetting        

        public override GraphType ChartGraphType => GraphType.FinishingHealthGraph;

        public override void BuildLegend()
        {
            var legendItems = new List<ChartLegendItem>();

            // LegendItems is reassigned even when the model or Series is missing, which leaves an
            // empty legend. Events are never part of it.
            if (ProtectedSetupModel != null && ProtectedSetupModel.Series != null)
            {
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.FinishingHealthIndex,
                    SeriesNames.FinishingHealthIndex);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.YoungStockHealthIndex,
                    SeriesNames.YoungStockHealthIndex);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.DailyRumination,
                    SeriesNames.DailyRumination);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.ActivityTrend,
                    SeriesNames.ActivityTrend);
            }

            LegendItems = legendItems;
        }

        public override string GetSelectedSeriesString()
        {
            // The result stays null when the model or Series is missing. Otherwise the
            // GetStringBySetup pieces are appended in the order activity, rumination, young stock,
            // finishing, events.
            var seriesStr = default(string);

            if (ProtectedSetupModel != null && ProtectedSetupModel.Series != null)
            {
                seriesStr += GetStringBySetup(ProtectedSetupModel.Series.ActivityTrend,
                    $"{SeriesNames.ActivityTrend},");
                seriesStr += GetStringBySetup(ProtectedSetupModel.Series.DailyRumination,
                    $"{SeriesNames.DailyRumination},");
                // This text pairs the index name with the threshold name, separated by ", " with a
                // space. If both indices contribute their text, the threshold name appears twice
                // in the result.
                seriesStr += GetStringBySetup(ProtectedSetupModel.Series.YoungStockHealthIndex,
                    $"{SeriesNames.YoungStockHealthIndex}, {SeriesNames.HealthThreshold},");
                seriesStr += GetStringBySetup(ProtectedSetupModel.Series.FinishingHealthIndex,
                    $"{SeriesNames.FinishingHealthIndex}, {SeriesNames.HealthThreshold},");
                seriesStr += GetStringBySetup(ProtectedSetupModel.Events, $"{SeriesNames.Events},");
            }

            return seriesStr;
        }

        public override List<SetupInfoWrapper> GetSeriesInfoWrapper()
        {
            var result = new List<SetupInfoWrapper>();

            if (ProtectedSetupModel != null && ProtectedSetupModel.Series != null)
            {
                // The two health index rows share one colour. Events come last, with their own
                // icon.
                GetSetupInfoWrapper(result, ProtectedSetupModel.Series.FinishingHealthIndex, GetTextSource("CowChartSetupView_FinishingHealthIndex"), "graph_series_area", "#9FA1A1");
                GetSetupInfoWrapper(result, ProtectedSetupModel.Series.YoungStockHealthIndex, GetTextSource("CowChartSetupView_YoungStockHealthIndex"), "graph_series_area", "#9FA1A1");
                GetSetupInfoWrapper(result, ProtectedSetupModel.Series.DailyRumination, GetTextSource("CowChartSetupView_SeriesDailyRum"), "graph_series_area", "#B14C9B");
                GetSetupInfoWrapper(result, ProtectedSetupModel.Series.ActivityTrend, GetTextSource("CowChartSetupView_SeriesActivityTrend"), "graph_series_area", "#E2AA50");
                GetSetupInfoWrapper(result, ProtectedSetupModel.Events, GetTextSource("CowChartView_LegendEvents"), "events", "#FF000000");
            }

            return result;
        }

        #endregion
    }
}
