/*
 * Turns chart series identified by SeriesNames into what the chart view shows: legend entries with
 * translated titles, icons, colours and series styles; data points built from PointModel lists;
 * and tooltip text for a tapped point. GetChartLegendItem is the central per-series lookup, and
 * AddChartLegend calls it only when a series' setup asks to be shown. GetShiftMilkChartLegendItem
 * does the same for numbered milk shifts, using GetColorHexForMilkShiftSeriesAtIndex for colour.
 * GetSFDataPoint and its async wrappers shift each date through SeriesTimeHelper, round each value
 * and tag the point with its series. GetPointMetaData later reads that tag to decide how to format
 * the point. The class keeps no state of its own; translations come from the shared
 * TextSourceValueConverter instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Converters;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;

namespace Seldetro.Core.Helpers
{
    public static class ChartHelper
    {
        /// <summary>
        /// Extension on the legend list, so callers can add one legend entry per series in turn. A
        /// null setup, or one with ShowInLegend false, leaves the list unchanged.
        /// </summary>
        public static void AddChartLegend(this List<ChartLegendItem> legendItems, SetupInfoModel setupInfo, SeriesNames seriesNames)
        {
            if (setupInfo != null && setupInfo.ShowInLegend)
                legendItems.Add(GetChartLegendItem(seriesNames));
        }

        /// <summary>
        /// Always returns a new item, even for series it does not style. The title is looked up by
        /// translation key, and the icon name, the legend swatch Color and the series settings are
        /// set case by case. The swatch Color and Setting.SeriesLineColor are separate fields and
        /// may differ: AverageActivity shows a #59595C swatch but draws its line in #9FA1A1. Fields
        /// a case does not set keep whatever defaults ChartLegendItem and its Setting give them.
        /// </summary>
        public static ChartLegendItem GetChartLegendItem(SeriesNames seriesName)
        {
            var t = TextSourceValueConverter.Instance;

            // "Setting = { ... }" is a nested object initializer, so it assigns into the Setting
            // instance the ChartLegendItem already holds rather than creating a new one. A stroke
            // thickness of 3 is the default that only a few cases below override.
            var result = new ChartLegendItem
            {
                Setting =
                {
                    SeriesName = seriesName, StrokeThickness = 3
                }
            };

            // Several series share a translation key or a colour, such as the STD lower and upper
            // routine lines, which pair #59595C with #F04C39. Changing one case does not change
            // the others that look alike.
            switch (seriesName)
            {
                case SeriesNames.HeatTrend:
                    result.Title = t.GetTranslation("CowChartView_LegendHeatTrend");
                    result.IconName = "graph_series_area";
                    result.Color = "#2978A0";
                    result.Setting.SeriesLineColor = "#2978A0";
                    result.Setting.SeriesAreaColor = "#331999D6";
                    result.Setting.SeriesType = SeriesTypes.Area;
                    break;
                case SeriesNames.ActivityTrend:
                    result.Title = t.GetTranslation("CowChartView_LegendActivityTrend");
                    result.IconName = "graph_series_area";
                    result.Color = "#DF9226";
                    result.Setting.SeriesType = SeriesTypes.Area;
                    result.Setting.SeriesAreaColor = "#33FFCC08";
                    result.Setting.SeriesLineColor = "#DF9226";
                    break;
                case SeriesNames.DailyRumination:
                    result.Title = t.GetTranslation("CowChartView_LegendDailyRum");
                    result.IconName = "graph_series_area";
                    result.Color = "#B14C9B";
                    result.Setting.SeriesType = SeriesTypes.Area;
                    result.Setting.SeriesAreaColor = "#33B14C9B";
                    result.Setting.SeriesLineColor = "#B14C9B";
                    break;
                case SeriesNames.DailyEating:
                    result.Title = t.GetTranslation("CowChartView_LegendDailyEating");
                    result.IconName = "graph_series_line";
                    result.Color = "#56BFB4";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#56BFB4";
                    break;
                case SeriesNames.RawRumination:
                    result.Title = t.GetTranslation("CowChartView_LegendDailyHourly");
                    result.IconName = "graph_series_bars";
                    result.Color = "#B14C9B";
                    result.Setting.SeriesType = SeriesTypes.Bar;
                    result.Setting.SeriesLineColor = "#CCB14C9B";
                    break;
                case SeriesNames.RawEating:
                    result.Title = t.GetTranslation("CowChartView_LegendRawEating");
                    result.IconName = "graph_series_bars";
                    result.Color = "#56BFB4";
                    result.Setting.SeriesType = SeriesTypes.Bar;
                    result.Setting.SeriesLineColor = "#CC56BFB4";
                    break;
                case SeriesNames.RawSuckling:
                    result.Title = t.GetTranslation("CowChartView_LegendRawSuckling");
                    result.IconName = "graph_series_bars";
                    result.Color = "#6e6e9f";
                    result.Setting.SeriesType = SeriesTypes.Bar;
                    result.Setting.SeriesLineColor = "#6e6e9f";
                    break;
                case SeriesNames.ActivityChange:
                    result.Title = t.GetTranslation("CowChartView_ActivityChange");
                    result.IconName = "graph_series_line";
                    result.Color = "#56c3b8";
                    result.Setting.SeriesLineColor = "#56c3b8";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    break;
                case SeriesNames.RuminationChange:
                    result.Title = t.GetTranslation("CowChartView_RuminationChange");
                    result.IconName = "graph_series_line";
                    result.Color = "#876eb6";
                    result.Setting.SeriesLineColor = "#876eb6";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    break;
                case SeriesNames.Rumination24Hours:
                    result.Title = t.GetTranslation("CowChartView_Rumination24Hours");
                    result.IconName = "graph_series_area";
                    result.Color = "#876eb6";
                    result.Setting.SeriesLineColor = "#876eb6";
                    result.Setting.SeriesAreaColor = "#C5B5DC";
                    result.Setting.SeriesType = SeriesTypes.Area;
                    break;
                case SeriesNames.MilkChangePercentage:
                    result.Title = t.GetTranslation("CowChartView_MilkChangePercentage");
                    result.IconName = "graph_series_line";
                    result.Color = "#1999D6";
                    result.Setting.SeriesLineColor = "#1999D6";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    break;
                case SeriesNames.ConductivityChange:
                    result.Title = t.GetTranslation("CowChartView_ConductivityChange");
                    result.IconName = "graph_series_line";
                    result.Color = "#F04C39";
                    result.Setting.SeriesLineColor = "#F04C39";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    break;
                case SeriesNames.HealthIndexThreshold:
                    result.Title = t.GetTranslation("CowChartView_HealthIndexThreshold");
                    result.IconName = "breeding";
                    result.Color = "#819E3D";
                    result.Setting.SeriesLineColor = "#819E3D";
                    result.Setting.SeriesType = SeriesTypes.Bar;
                    break;
                case SeriesNames.DailyHeavyBreathing:
                    result.Title = t.GetTranslation("CowChartView_DailyHeavyBreathing");
                    result.IconName = "breeding";
                    result.Color = "#819E3D";
                    result.Setting.SeriesLineColor = "#819E3D";
                    result.Setting.SeriesType = SeriesTypes.Bar;
                    break;
                case SeriesNames.HourlyRumination:
                    result.Title = t.GetTranslation("CowChartView_HourlyRumination");
                    result.IconName = "breeding";
                    result.Color = "#819E3D";
                    result.Setting.SeriesLineColor = "#819E3D";
                    result.Setting.SeriesType = SeriesTypes.Bar;
                    break;
                case SeriesNames.HourlySuckling:
                    result.Title = t.GetTranslation("CowChartView_HourlySuckling");
                    result.IconName = "breeding";
                    result.Color = "#819E3D";
                    result.Setting.SeriesLineColor = "#819E3D";
                    result.Setting.SeriesType = SeriesTypes.Bar;
                    break;
                case SeriesNames.GroupRoutineRuminationCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendRoutineRumination");
                    result.IconName = "graph_series_line";
                    result.Color = "#AA64AA";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#AA64AA";
                    break;
                case SeriesNames.GroupRoutineAverageRuminationCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendRoutineAverageRumination");
                    result.IconName = "graph_series_line";
                    result.Color = "#9FA1A1";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#9FA1A1";
                    break;
                case SeriesNames.GroupRoutineSTDLowerRuminationCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendSTDLowerRumination");
                    result.IconName = "graph_series_line";
                    result.Color = "#59595C";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#59595C";
                    break;
                case SeriesNames.GroupRoutineSTDUpperRuminationCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendSTDUpperRumination");
                    result.IconName = "graph_series_line";
                    result.Color = "#F04C39";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#F04C39";
                    break;
                case SeriesNames.GroupRoutineActivityCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendRoutineActivity");
                    result.IconName = "graph_series_line";
                    result.Color = "#56BFB4";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#56BFB4";
                    break;
                case SeriesNames.GroupRoutineAverageActivityCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendRoutineAverageActivity");
                    result.IconName = "graph_series_line";
                    result.Color = "#9FA1A1";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#9FA1A1";
                    break;
                case SeriesNames.GroupRoutineSTDLowerActivityCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendSTDLowerActivity");
                    result.IconName = "graph_series_line";
                    result.Color = "#59595C";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#59595C";
                    break;
                case SeriesNames.GroupRoutineSTDUpperActivityCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendSTDUpperActivity");
                    result.IconName = "graph_series_line";
                    result.Color = "#F04C39";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#F04C39";
                    break;
                case SeriesNames.AverageDailyRuminationByDailySummaryCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendAverageDailyRuminationBySummary");
                    result.IconName = "graph_series_line";
                    result.Color = "#56BFB4";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#56BFB4";
                    break;
                case SeriesNames.GroupRuminationVariabilityByDailySummaryCalculation:
                    result.Title = t.GetTranslation("GroupChartView_LegendGroupRuminationVariabilityByDailySummary");
                    result.IconName = "graph_series_line";
                    result.Color = "#AA64AA";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#AA64AA";
                    break;
                case SeriesNames.CurrentActivity:
                    result.Title = t.GetTranslation("GroupChartView_LegendRoutineActivity");
                    result.IconName = "graph_series_line";
                    result.Color = "#56BFB4";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#56BFB4";
                    break;
                // Has no IconName and draws a thinner line of thickness 1.
                case SeriesNames.AverageActivity:
                    result.Title = t.GetTranslation("GroupChartView_LegendAverageRumination");
                    result.Color = "#59595C";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#9FA1A1";
                    result.Setting.StrokeThickness = 1;
                    break;
                // Sets only title, icon and swatch colour, so SeriesType and SeriesLineColor stay
                // at the Setting defaults.
                case SeriesNames.STDActivityUpper:
                    result.Title = t.GetTranslation("GroupChartView_LegendSTDRumination");
                    result.IconName = "graph_series_area";
                    result.Color = "#9FA1A1";
                    break;
                case SeriesNames.CurrentRumination:
                    result.Title = t.GetTranslation("GroupChartView_LegendCurrentRumination");
                    result.IconName = "graph_series_line";
                    result.Color = "#AA64AA";
                    result.Setting.SeriesAreaColor = "#80D9BDD7";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#AA64AA";
                    break;
                case SeriesNames.AverageRumination:
                    result.Title = t.GetTranslation("GroupChartView_LegendAverageRumination");
                    result.Color = "#59595C";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#9FA1A1";
                    result.Setting.StrokeThickness = 1;
                    break;
                case SeriesNames.STDRuminationUpper:
                    result.Title = t.GetTranslation("GroupChartView_LegendSTDRumination");
                    result.IconName = "graph_series_area";
                    result.Color = "#9FA1A1";
                    break;
                // Thickness 2 here and 0 in the next case override the default of 3 set in the
                // initializer.
                case SeriesNames.AverageDailyRumination:
                    result.Title = t.GetTranslation("GroupChartView_LegendAverageDailyRumination");
                    result.IconName = "graph_series_area";
                    result.Color = "#AA64AA";
                    result.Setting.SeriesAreaColor = "#80D9BDD7";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Area;
                    result.Setting.SeriesLineColor = "#AA64AA";
                    result.Setting.StrokeThickness = 2;
                    break;
                case SeriesNames.VariabilityOfDailyRumination:
                    result.Title = t.GetTranslation("GroupChartView_LegendRuminationVariability");
                    result.IconName = "graph_series_area";
                    result.Color = "#AA64AA";
                    result.Setting.SeriesAreaColor = "#80D9BDD7";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Area;
                    result.Setting.SeriesLineColor = "#AA64AA";
                    result.Setting.StrokeThickness = 0;
                    break;
                case SeriesNames.AverageDailyEating:
                    result.Title = t.GetTranslation("GroupChartView_LegendAverageDailyEating");
                    result.IconName = "graph_series_line";
                    result.Color = "#56BFB4";
                    result.Setting.SeriesAreaColor = "#CCBAD7D6";
                    result.Setting.SeriesType = SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#56BFB4";
                    break;
                case SeriesNames.AverageDailyPanting:
                    result.Title = t.GetTranslation("GroupChartView_LegendAveragePanting");
                    result.IconName = "graph_series_area";
                    result.Color = "#F04C39";
                    result.Setting.SeriesAreaColor = "#80F04C39";
                    result.Setting.SeriesType = SeriesTypes.Area;
                    result.Setting.SeriesLineColor = "#F04C39";
                    break;
                case SeriesNames.CurrentEating:
                    result.Title = t.GetTranslation("GroupChartView_LegendCurrentEating");
                    result.IconName = "graph_series_area";
                    result.Color = "#56BFB4";
                    result.Setting.SeriesAreaColor = "#CCBAD7D6";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Area;
                    result.Setting.SeriesLineColor = "#56BFB4";
                    break;
                case SeriesNames.CurrentPanting:
                    result.Title = t.GetTranslation("CowChartView_LegendCurrentPanting");
                    result.IconName = "graph_series_area";
                    result.Color = "#F04C39";
                    result.Setting.SeriesAreaColor = "#80F04C39";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Area;
                    result.Setting.SeriesLineColor = "#E42420";
                    break;
                case SeriesNames.FinishingHealthIndex:
                    result.Title = t.GetTranslation("CowChartView_LegendFinishingHealthIndex");
                    result.IconName = "graph_series_area";
                    result.Color = "#59595C";
                    result.Setting.SeriesAreaColor = "#999FA1A1";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Area;
                    result.Setting.SeriesLineColor = "#999FA1A1";
                    break;
                case SeriesNames.YoungStockHealthIndex:
                    result.Title = t.GetTranslation("CowChartView_LegendYoungStockHealthIndex");
                    result.IconName = "graph_series_area";
                    result.Color = "#59595C";
                    result.Setting.SeriesAreaColor = "#999FA1A1";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Area;
                    result.Setting.SeriesLineColor = "#999FA1A1";
                    break;
                // No Title is set, so the legend text is whatever the ChartLegendItem default is.
                case SeriesNames.HealthThreshold:
                    result.IconName = "graph_series_area";
                    result.Color = "#E42420";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Line;
                    result.Setting.SeriesLineColor = "#E42420";
                    break;
                // SeriesType.Events marks this entry for the events layer rather than a plotted
                // line, area or bar.
                case SeriesNames.Events:
                    result.IconName = "events";
                    result.Color = "#FF000000";
                    result.Title = t.GetTranslation("CowChartView_LegendEvents");
                    result.Setting.SeriesType = SeriesTypes.Events;
                    break;
                case SeriesNames.Pregnant:
                    result.Title = t.GetTranslation("ExpectedCalving_Legend_Pregnant");
                    result.IconName = "effective_breeding";
                    result.Color = "#1999D6";
                    result.Setting.SeriesLineColor = "#1999D6";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Bar;
                    break;
                case SeriesNames.Bred:
                    result.Title = t.GetTranslation("ExpectedCalving_Legend_Bred");
                    result.IconName = "breeding";
                    result.Color = "#819E3D";
                    result.Setting.SeriesLineColor = "#819E3D";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Bar;
                    break;
                case SeriesNames.ExpectedCalvingsCowsCalculation:
                    result.Title = t.GetTranslation("ExpectedCalving_Legend_ExpectedCalvingsCowsCalculation");
                    result.IconName = "breeding";
                    result.Color = "#1999D6";
                    result.Setting.SeriesLineColor = "#1999D6";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Bar;
                    break;
                case SeriesNames.ExpectedCalvingsHeifersCalculation:
                    result.Title = t.GetTranslation("ExpectedCalving_Legend_ExpectedCalvingsHeifersCalculation");
                    result.IconName = "breeding";
                    result.Color = "#59595C";
                    result.Setting.SeriesLineColor = "#59595C";
                    result.Setting.SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Bar;
                    break;
                case SeriesNames.ExpectedDryOffsCalculation:
                    result.Title = t.GetTranslation("ExpectedCalving_Legend_ExpectedDryOffsCalculation");
                    result.IconName = "breeding";
                    result.Color = "#B0732A";
                    result.Setting.SeriesLineColor = "#B0732A";
                    result.Setting.SeriesType = SeriesTypes.GroupedStackedBar;
                    break;
                case SeriesNames.DifferenceExpectedCalvingsAndDryOffsCalculation:
                    result.Title = t.GetTranslation("ExpectedCalving_Legend_DifferenceExpectedCalvingsAndDryOffsCalculation");
                    result.IconName = "breeding";
                    result.Color = "#2978A0";
                    result.Setting.SeriesLineColor = "#2978A0";
                    result.Setting.SeriesType = SeriesTypes.GroupedStackedBar;
                    break;
                // These three names return an item carrying only the series name and the default
                // thickness of 3, without logging.
                case SeriesNames.X:
                    // no need to handle
                    break;
                case SeriesNames.STDActivityLower:
                    break;
                case SeriesNames.STDRuminationLower:
                    break;
                // Any series with no case is still returned in its unstyled form. The gap is only
                // reported through the ILogService resolved from AppServices.
                default:
                    AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak($"Missing SeriesName for LegendItem : {seriesName}");
                    break;
            }

            return result;
        }

        /// <summary>
        /// The displayed title is the caller's seriesName string as given, with no translation.
        /// seriesIndex is zero-based and picks both the enum member and the colour.
        /// </summary>
        public static ChartLegendItem GetShiftMilkChartLegendItem(string seriesName, int seriesIndex)
        {
            // Maps index 0 to the enum name "Shift1" and index 1 to "Shift2". Enum.Parse throws an
            // ArgumentException if SeriesNames has no member of that name, which limits the
            // indexes that can be used.
            SeriesNames seriesNames = (SeriesNames)System.Enum.Parse(typeof(SeriesNames), $"Shift{seriesIndex + 1}");
            // The swatch and the bar use the same colour, because both calls get the same index.
            var result = new ChartLegendItem
            {
                Setting =
                {
                    SeriesName = seriesNames, 
                    StrokeThickness = 3,
                    SeriesType = Seldetro.Core.Models.Chart.Enums.SeriesTypes.Bar,
                    SeriesLineColor = GetColorHexForMilkShiftSeriesAtIndex(seriesIndex)
                },
                Title = seriesName,
                IconName = "milking",
                Color = GetColorHexForMilkShiftSeriesAtIndex(seriesIndex)
            };
            return result;
        }

        /// <summary>
        /// Produces one point per input item, in input order; an empty list gives an empty
        /// collection. Every point carries seriesName, which GetPointMetaData uses later to format
        /// it.
        /// </summary>
        public static ObservableCollection<SFDataPoint> GetSFDataPoint(List<PointModel> dataValues, SeriesNames seriesName)
        {
            var result = new ObservableCollection<SFDataPoint>();
            // The time conversion is picked once per series and then applied to every date in the
            // loop.
            var timeConverter = SeriesTimeHelper(seriesName);

            foreach (var i in dataValues)
            {
                SFDataPoint temp;

                // A missing Y becomes NaN rather than being skipped, so the point keeps its date
                // slot and can appear as a gap.
                if (!i.Y.HasValue)
                {
                    temp = new SFDataPoint(timeConverter(i.Date), double.NaN);
                }
                else
                {
                    // Rounds to one decimal with Math.Round's default to-even rule on midpoints,
                    // so 2.25 becomes 2.2 and 2.75 becomes 2.8.
                    temp = new SFDataPoint(timeConverter(i.Date), Math.Round(i.Y.Value, 1));
                }

                temp.SeriesName = seriesName;
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// Runs the conversion on a thread-pool thread and returns the task. dataValues is read on
        /// that thread, so it must not be changed until the task completes.
        /// </summary>
        public static Task<ObservableCollection<SFDataPoint>> GetSFDataPointAsync(List<PointModel> dataValues, SeriesNames seriesName)
        {
            return Task.Run(() =>
            {
                return GetSFDataPoint(dataValues, seriesName);
            });
        }

        /// <summary>
        /// Pairs two lists by position into points with two values. Dates come from values1 only.
        /// The loop runs over values1.Count, so values2 needs at least that many items or indexing
        /// it throws.
        /// </summary>
        public static ObservableCollection<SFDataPoint> GetSFDataPoint(List<PointModel> values1, List<PointModel> values2, SeriesNames seriesName)
        {
            var result = new ObservableCollection<SFDataPoint>();
            var timeConverter = SeriesTimeHelper(seriesName);

            for (int i = 0; i < values1.Count; i++)
            {
                SFDataPoint temp;
                // If either value at a position is missing, both values become NaN, so a pair is
                // never half drawn.
                if (!values1[i].Y.HasValue || !values2[i].Y.HasValue)
                {
                    temp = new SFDataPoint(timeConverter(values1[i].Date), double.NaN, double.NaN);
                }
                else
                {
                    temp = new SFDataPoint(timeConverter(values1[i].Date), Math.Round(values1[i].Y.Value, 1), Math.Round(values2[i].Y.Value, 1));
                }

                temp.SeriesName = seriesName;
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// Thread-pool version of the two-list overload; neither list may change while the task
        /// runs.
        /// </summary>
        public static Task<ObservableCollection<SFDataPoint>> GetSFDataPointAsync(List<PointModel> values1, List<PointModel> values2, SeriesNames seriesName)
        {
            return Task.Run(() =>
            {
                return GetSFDataPoint(values1, values2, seriesName);
            });
        }

        /// <summary>
        /// Builds tooltip text of the form current value followed by the translated average label
        /// and the average in brackets. For example, a current point of 5.2 and data of 4.8 give
        /// "5.2 (label 4.8)". It uses the first point in dataPoints whose series is
        /// CurrentRumination or CurrentActivity, whichever appears first.
        /// </summary>
        private static string GetAvgData(IEnumerable<SFDataPoint> dataPoints, double? data)
        {
            string avgtitle = TextSourceValueConverter.Instance.GetTranslation("GroupChartView_LegendAverageRumination");
            string avg = string.Empty;
            // Numbers are formatted with the current culture's ToString. A NaN average still has a
            // value and prints as NaN, not as empty text.
            if (data.HasValue) avg = data.Value.ToString();
            // Returns on the first matching point. A matching point whose Data is NaN contributes
            // empty text before the brackets.
            foreach (var dt in dataPoints)
            {
                switch (dt.SeriesName)
                {
                    case SeriesNames.CurrentRumination:
                    case SeriesNames.CurrentActivity:
                        var data1 = !double.IsNaN(dt.Data) ? dt.Data.ToString() : string.Empty;
                        return data1 + " (" + avgtitle + " " + avg + ")";
                }
            }
            // Reached when no current series point is present, for example an empty dataPoints.
            return "n/a" + " (" + avgtitle + " " + avg + ")";
        }

        /// <summary>
        /// Returns the tooltip text, the point's date, the series name to show, and whether the
        /// point falls below the health threshold. For average series the returned name is the
        /// matching current series, so the tooltip is labelled as the current one.
        /// </summary>
        public static (string, DateTime, SeriesNames,bool) GetPointMetaData(SFDataPoint point, IEnumerable<SFDataPoint> dataPoints)
        {
            // A null point yields the default tuple: a null string, DateTime.MinValue,
            // default(SeriesNames) and false.
            if (point == null)
            {
                return default((string, DateTime, SeriesNames, bool));
            }

            var data = string.Empty;
            var seriesName = point.SeriesName;
            bool applySeriesThresholdHighlighting = false;

            switch (seriesName)
            {
                case SeriesNames.STDActivityUpper:
                case SeriesNames.STDRuminationUpper:
                    // The upper STD point shows a range built from its Low and High values, for
                    // example "3.1 - 7.4".
                    data = $"{point.Low} - {point.High}";
                    break;
                case SeriesNames.AverageActivity:
                    // Average points are shown together with the current value from dataPoints,
                    // and the series is renamed to the current one on the next line.
                    data = GetAvgData(dataPoints, point.Data);
                    seriesName = SeriesNames.CurrentActivity;
                    break;
                case SeriesNames.AverageRumination:
                    data = GetAvgData(dataPoints, point.Data);
                    seriesName = SeriesNames.CurrentRumination;
                    break;
                case SeriesNames.FinishingHealthIndex:
                case SeriesNames.YoungStockHealthIndex:
                    // Low is truncated to int before the comparison, so 111.4 also counts as 111.
                    // In that case data stays empty and highlighting stays false.
                    if ((int)point.Low != 111)
                    {
                        // Low is stored ten times larger than it is shown: a Low of 57 is
                        // displayed as "5.7".
                        var d = point.Low / 10d;
                        data = d.ToString();
                        // The threshold is taken from the first HealthThreshold point among
                        // dataPoints. If there is none, highlighting stays false.
                        var healthIndexGraphLineSetting = dataPoints.FirstOrDefault(s => s.SeriesName == SeriesNames.HealthThreshold);
                        if (healthIndexGraphLineSetting != null && healthIndexGraphLineSetting.Data != double.NaN)
                        {
                            // Compares the undivided Low with the threshold's Data. With Low 45
                            // and threshold 50, the point is highlighted.
                            applySeriesThresholdHighlighting = point.Low < healthIndexGraphLineSetting.Data;
                        }
                    }
                    break;
                default:
                    // Any other series shows its own value, with NaN turned into empty text.
                    data = !double.IsNaN(point.Data) ? point.Data.ToString() : "";
                    break;
            }

            return (data, point.Date, seriesName, applySeriesThresholdHighlighting);
        }

        /// <summary>
        /// Chooses how dates are converted when points are built. The seven listed series go
        /// through ToLocalTime and every other series through ToUniversalTime. Under DateTime's
        /// rules, a date of Unspecified kind is taken as UTC by ToLocalTime and as local time by
        /// ToUniversalTime.
        /// </summary>
        public static Func<DateTime, DateTime> SeriesTimeHelper(SeriesNames seriesNames)
        {
            switch (seriesNames)
            {
                case SeriesNames.HeatTrend:
                case SeriesNames.DailyEating:
                case SeriesNames.RawRumination:
                case SeriesNames.RawEating:
                case SeriesNames.RawSuckling:
                case SeriesNames.DailyRumination:
                case SeriesNames.ActivityTrend:
                    return (time) => time.ToLocalTime();
                default:
                    return (time) => time.ToUniversalTime();
            }
        }

        /// <summary>
        /// Returns the largest non-null Y of the first graph whose SeriesName matches name. The
        /// search starts from -1, so a series with no values, or only null values, or only values
        /// of -1 and below, returns -1, never null. If no graph matches, Find returns null and
        /// reading Values throws.
        /// </summary>
        public static double? FindSeriesMaxValue(List<StandardGraphModel> pointModel, SeriesNames name)
        {
            double? maxValue = (double)-1;
            pointModel.Find(k => k.SeriesName == name).Values.ForEach(v =>
            {
                // Null values are skipped. For Y values 3, null and 7 the result moves from -1 to
                // 3 and then to 7.
                maxValue = (v.Y != null && v.Y > maxValue) ? v.Y : maxValue;
            });
            return maxValue;
        }

        /// <summary>
        /// Appends the enum name followed by a comma when the setup is selected, so "" with
        /// HeatTrend becomes "HeatTrend,". Chained calls leave a trailing comma at the end, and a
        /// null or unselected setup returns the input unchanged.
        /// </summary>
        public static string AddSelectedSeriesToString(string series, SetupInfoModel setupInfo, SeriesNames seriesNames)
        {
            if (setupInfo != null && setupInfo.IsSelected)
                series += $"{seriesNames},";
            return series;
        }

        /// <summary>
        /// Gives a fixed colour for milk shift indexes 0 to 5. Any other index, including negative
        /// ones, falls to the default below.
        /// </summary>
        public static string GetColorHexForMilkShiftSeriesAtIndex(int index)
        {
            string result;

            switch (index)
            {
                case 0:
                    result = "#1999D6";
                    break;
                case 1:
                    result = "#B6D458";
                    break;
                case 2:
                    result = "#0F45E5";
                    break;
                case 3:
                    result = "#876eb6";
                    break;
                case 4:
                    result = "#FFCC08";
                    break;
                case 5:
                    result = "#B3C235";
                    break;
                default:
                    result = "#FF000000"; // black
                    break;
            }

            return result;
        }
    }
}
