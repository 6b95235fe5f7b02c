/*
 * Supplies the settings for a shift milk chart, where Series is a list of named items rather than
 * fixed properties. Each item's position in that list picks its colour. The setup rows cover every
 * item, and the legend covers only the selected ones.
 */
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Chart.ShiftMilk;

namespace Seldetro.Core.ViewModels.Chart.CowCharts
{
    public class ShiftMilkChartSettingViewModel : ChartSettingViewModel<ShiftMilkSetupModel>
    {
        #region ChartSetting

        public override string GetSelectedSeriesString()
        {
            var shiftMilkSetupModel = ProtectedSetupModel;
            if (shiftMilkSetupModel == null)
                return null;

            var series = shiftMilkSetupModel.Series;
            if (series == null)
                return null;

            // Joins each selected item's name with a trailing comma; nothing selected gives an
            // empty string, not null.
            return series.Where(x => x.IsSelected).Aggregate(string.Empty,
                (current, seriesItem) => current + $"{seriesItem.Name},");
        }

        public override List<SetupInfoWrapper> GetSeriesInfoWrapper()
        {
            var result = new List<SetupInfoWrapper>();
            var shiftMilkSetupModel = ProtectedSetupModel;
            if (shiftMilkSetupModel?.Series == null)
                return result;

            foreach (var series in shiftMilkSetupModel.Series)
            {
                // IndexOf returns the first matching position, so an item listed twice gets the
                // first one's colour. The loop also rescans the list for every item.
                var index = shiftMilkSetupModel.Series.IndexOf(series);
                // A new setup model is built for each item. Only IsSelected is copied from the
                // item; the other flags are fixed to true.
                var setupInfo = new SetupInfoModel
                {
                    IsRemovable = true,
                    IsSelected = series.IsSelected,
                    IsInLegend = true,
                    IsVisible = true
                };

                GetSetupInfoWrapper(result, setupInfo, series.Name, "milking", ChartHelper.GetColorHexForMilkShiftSeriesAtIndex(index));
            }

            return result;
        }

        public override void BuildLegend()
        {
            var legendItems = new List<ChartLegendItem>();

            var shiftMilkSetupModel = ProtectedSetupModel;
            if (shiftMilkSetupModel?.Series != null)
            {
                // The index passed is the item's place in the full list, not among the selected
                // ones. For items A, B, C with only C selected, C still gets index 2 and keeps its
                // colour.
                legendItems.AddRange(shiftMilkSetupModel.Series.Where(x => x.IsSelected).Select(series =>
                    ChartHelper.GetShiftMilkChartLegendItem(series.Name,
                        shiftMilkSetupModel.Series.IndexOf(series))));
            }

            LegendItems = legendItems;
        }

        public override GraphType ChartGraphType => GraphType.ShiftMilkGraph;

        #endregion
    }
}
