/*
 * Supplies the settings for a cow health chart. It covers five change series (milk change
 * percentage, conductivity, activity, rumination change and 24-hour rumination) plus the events
 * setup, which sits on the model rather than in Series. The selected-series string and the legend
 * list the five series in one fixed order. The setup rows take their title, icon and colour from
 * the same ChartHelper legend items, so rows and legend look alike. Events appear in the string
 * and the setup rows but not in the legend. Without ProtectedSetupModel.Series, each method yields
 * null or an empty list.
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
    [Versioning(ViewModelType.HealthChartSettingViewModel, "1.0")]
    public class HealthChartSettingViewModel : ChartSettingViewModel<HealthSetupModel>
    {
        #region ChartSetting

        public override GraphType ChartGraphType => GraphType.HealthGraph;

        public override string GetSelectedSeriesString()
        {
            // Stays null when Series is missing. Otherwise one GetStringBySetup result per series,
            // and then one for events, is appended in turn.
            var seriesStr = default(string);

            if (ProtectedSetupModel?.Series != null)
            {
                seriesStr += GetStringBySetup(ProtectedSetupModel.Series.MilkChangePercentage,
                    $"{SeriesNames.MilkChangePercentage},");
                seriesStr += GetStringBySetup(ProtectedSetupModel.Series.ConductivityChange,
                    $"{SeriesNames.ConductivityChange},");
                seriesStr += GetStringBySetup(ProtectedSetupModel.Series.ActivityChange,
                    $"{SeriesNames.ActivityChange},");
                seriesStr += GetStringBySetup(ProtectedSetupModel.Series.RuminationChange,
                    $"{SeriesNames.RuminationChange},");
                seriesStr += GetStringBySetup(ProtectedSetupModel.Series.Rumination24Hours,
                    $"{SeriesNames.Rumination24Hours},");
                // Events are read from the setup model itself, not from Series, yet they are added
                // only when Series exists.
                seriesStr += GetStringBySetup(ProtectedSetupModel.Events, $"{SeriesNames.Events},");
            }

            return seriesStr;
        }

        public override List<SetupInfoWrapper> GetSeriesInfoWrapper()
        {
            var result = new List<SetupInfoWrapper>();

            if (ProtectedSetupModel?.Series != null)
            {
                // The dictionary is keyed by each series' setup object. If two series properties
                // point at the same instance, or one is null, the initializer's Add throws.
                var dict = new Dictionary<SetupInfoModel, ChartLegendItem>
                {
                    {
                        ProtectedSetupModel.Series.MilkChangePercentage,
                        ChartHelper.GetChartLegendItem(SeriesNames.MilkChangePercentage)
                    },
                    {
                        ProtectedSetupModel.Series.ConductivityChange,
                        ChartHelper.GetChartLegendItem(SeriesNames.ConductivityChange)
                    },
                    {
                        ProtectedSetupModel.Series.ActivityChange,
                        ChartHelper.GetChartLegendItem(SeriesNames.ActivityChange)
                    },
                    {
                        ProtectedSetupModel.Series.RuminationChange,
                        ChartHelper.GetChartLegendItem(SeriesNames.RuminationChange)
                    },
                    {
                        ProtectedSetupModel.Series.Rumination24Hours,
                        ChartHelper.GetChartLegendItem(SeriesNames.Rumination24Hours)
                    }
                };

                // Wrappers are added in the order listed above, then the events one.
                foreach (var i in dict)
                {
                    GetSetupInfoWrapper(result, i.Key, i.Value.Title, i.Value.IconName, i.Value.Color);
                }
                // The events row has no legend item, so its title comes from a text resource and
                // its icon and colour are given here.
                GetSetupInfoWrapper(result, ProtectedSetupModel.Events, GetTextSource("CowChartView_LegendEvents"), "events", "#FF000000");
            }

            return result;
        }

        public override void BuildLegend()
        {
            var legendItems = new List<ChartLegendItem>();

            // LegendItems is always reassigned, to an empty list when Series is missing, so an
            // earlier legend does not survive.
            if (ProtectedSetupModel?.Series != null)
            {
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.MilkChangePercentage,
                    SeriesNames.MilkChangePercentage);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.ConductivityChange,
                    SeriesNames.ConductivityChange);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.ActivityChange,
                    SeriesNames.ActivityChange);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.RuminationChange,
                    SeriesNames.RuminationChange);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.Rumination24Hours,
                    SeriesNames.Rumination24Hours);
            }

            LegendItems = legendItems;
        }

        #endregion
    }
}
