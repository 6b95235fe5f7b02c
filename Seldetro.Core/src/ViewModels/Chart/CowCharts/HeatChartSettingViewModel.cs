/*
 * Supplies the settings for a cow heat chart, reported under the reproduction graph type. It
 * covers five change series and the events setup. The legend and the selected-series string use
 * one order: milk change, conductivity, rumination change, activity, 24-hour rumination. The setup
 * rows follow a separate dictionary order that starts with activity change. A missing Series still
 * leaves an events row. Once Series exists, the string starts empty rather than null. Setup rows
 * take their title, icon and colour from ChartHelper legend items, so they match the legend.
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
    [Versioning(ViewModelType.HeatChartSettingViewModel, "1.0")]
    public class HeatChartSettingViewModel : ChartSettingViewModel<HeatSetupModel>
    {
        #region ChartSetting        

        public override GraphType ChartGraphType => GraphType.ReproductionGraph;

        public override void BuildLegend()
        {
            var legendItems = new List<ChartLegendItem>();

            // With Series missing, LegendItems is still reset, to an empty list.
            if (ProtectedSetupModel?.Series != null)
            {
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.MilkChangePercentage,
                    SeriesNames.MilkChangePercentage);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.ConductivityChange,
                    SeriesNames.ConductivityChange);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.RuminationChange,
                    SeriesNames.RuminationChange);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.ActivityChange,
                    SeriesNames.ActivityChange);
                ChartHelper.AddChartLegend(legendItems, ProtectedSetupModel.Series.Rumination24Hours,
                    SeriesNames.Rumination24Hours);
            }

            LegendItems = legendItems;
        }

        public override string GetSelectedSeriesString()
        {
            // A missing model or Series is the only path to a null result.
            if (ProtectedSetupModel?.Series == null)
                return null;

            // Starting from an empty string means a setup with nothing selected yields "" rather
            // than null. Each AddSelectedSeriesToString call's result replaces the running string.
            var seriesStr = string.Empty;
            //series
            seriesStr = ChartHelper.AddSelectedSeriesToString(seriesStr,
                ProtectedSetupModel.Series.MilkChangePercentage, SeriesNames.MilkChangePercentage);
            seriesStr = ChartHelper.AddSelectedSeriesToString(seriesStr,
                ProtectedSetupModel.Series.ConductivityChange, SeriesNames.ConductivityChange);
            seriesStr = ChartHelper.AddSelectedSeriesToString(seriesStr,
                ProtectedSetupModel.Series.RuminationChange, SeriesNames.RuminationChange);
            seriesStr = ChartHelper.AddSelectedSeriesToString(seriesStr,
                ProtectedSetupModel.Series.ActivityChange, SeriesNames.ActivityChange);
            seriesStr = ChartHelper.AddSelectedSeriesToString(seriesStr, ProtectedSetupModel.Series.Rumination24Hours,
                SeriesNames.Rumination24Hours);

            // Events are checked for null before IsSelected is read. They are appended, with a
            // trailing comma, after the five series.
            var events = ProtectedSetupModel.Events;
            if (events != null && events.IsSelected)
                seriesStr += $"{SeriesNames.Events},";

            return seriesStr;
        }

        public override List<SetupInfoWrapper> GetSeriesInfoWrapper()
        {
            // Without a setup model, no rows at all are produced, not even events.
            if (ProtectedSetupModel == null)
            {
                return new List<SetupInfoWrapper>();
            }
            
            var result = new List<SetupInfoWrapper>();
            if (ProtectedSetupModel.Series != null)
            {
                // Keys are the series setup objects, so a null or repeated instance makes the
                // initializer throw.
                var dict = new Dictionary<SetupInfoModel, ChartLegendItem>
                {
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
                    },
                    {
                        ProtectedSetupModel.Series.MilkChangePercentage,
                        ChartHelper.GetChartLegendItem(SeriesNames.MilkChangePercentage)
                    },
                    {
                        ProtectedSetupModel.Series.ConductivityChange,
                        ChartHelper.GetChartLegendItem(SeriesNames.ConductivityChange)
                    }
                };

                foreach (var i in dict)
                    GetSetupInfoWrapper(result, i.Key, i.Value.Title, i.Value.IconName, i.Value.Color);
            }
            // This call sits outside the Series check, so the events row is added whenever the
            // setup model exists, even without Series.
            GetSetupInfoWrapper(result, ProtectedSetupModel.Events, GetTextSource("CowChartView_LegendEvents"), "events", "#FF000000");

            return result;
        }

        #endregion
    }
}
