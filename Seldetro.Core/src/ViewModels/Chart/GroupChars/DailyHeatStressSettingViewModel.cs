/*
 * Setting logic for the daily heat stress chart over GroupDailyHeatStressSetupModel. It turns the
 * setup's three series (panting, rumination and eating) into legend items, a comma-joined list of
 * selected series names and setup rows with title, icon and color. Each method gives empty output
 * when the model or its series is missing.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Chart.Setup.Group;
using System.Collections.Generic;

namespace Seldetro.Core.ViewModels.Chart.GroupChars
{
    [Versioning( type: ViewModelType.DailyHeatStressSettingViewModel , version: "1.0" )]
    public class DailyHeatStressSettingViewModel : ChartSettingViewModel<GroupDailyHeatStressSetupModel>
    {
        #region Override

        public override GraphType ChartGraphType => GraphType.DailyHeatStress;

        public override void BuildLegend ( )
        {
            var legendList = new List<ChartLegendItem>();

            // A missing model or series still replaces LegendItems, here with an empty list.
            if ( ProtectedSetupModel != null && ProtectedSetupModel.Series != null )
            {
                Helpers.ChartHelper.AddChartLegend( legendList , ProtectedSetupModel.Series.AverageDailyPanting , SeriesNames.AverageDailyPanting );
                Helpers.ChartHelper.AddChartLegend( legendList , ProtectedSetupModel.Series.AverageDailyRumination , SeriesNames.AverageDailyRumination );
                Helpers.ChartHelper.AddChartLegend( legendList , ProtectedSetupModel.Series.AverageDailyEating , SeriesNames.AverageDailyEating );
            }

            LegendItems = legendList;
        }

        public override string GetSelectedSeriesString ( )
        {
            string series = null;
            // Returns null, not an empty string, when there is no setup; the result is also null
            // when no series is selected.
            if ( ProtectedSetupModel is null || ProtectedSetupModel.Series is null )
            {
                return null;
            }

            // Names are appended in rumination, eating, panting order. Only the first two carry a
            // trailing comma: rumination and eating alone give
            // "AverageDailyRumination,AverageDailyEating,", while panting alone gives no comma.
            if ( ProtectedSetupModel.Series.AverageDailyRumination.IsSelected )
            {
                series += $"{SeriesNames.AverageDailyRumination},";
            }

            if ( ProtectedSetupModel.Series.AverageDailyEating.IsSelected )
            {
                series += $"{SeriesNames.AverageDailyEating},";
            }

            if ( ProtectedSetupModel.Series.AverageDailyPanting.IsSelected )
            {
                series += $"{SeriesNames.AverageDailyPanting}";
            }

            return series;
        }

        public override List<SetupInfoWrapper> GetSeriesInfoWrapper ( )
        {
            List<SetupInfoWrapper> wrapperList = new List<SetupInfoWrapper>();

            if ( ProtectedSetupModel != null && ProtectedSetupModel.Series != null )
            {
                var setupInfo = ProtectedSetupModel.Series;
                // Rows come in panting, rumination, eating order, which differs from the string's
                // order; a null series adds no row.
                GetSetupInfoWrapper( wrapperList , setupInfo.AverageDailyPanting , GetTextSource( "CowChartSetupView_SeriesAverageDailyPanting" ) , "graph_series_area" , "#E42420" );
                GetSetupInfoWrapper( wrapperList , setupInfo.AverageDailyRumination , GetTextSource( "CowChartSetupView_SeriesAverageDailyRumination" ) , "graph_series_area" , "#AA64AA" );
                GetSetupInfoWrapper( wrapperList , setupInfo.AverageDailyEating , GetTextSource( "CowChartSetupView_SeriesAverageDailyEating" ) , "graph_series_line" , "#56BFB4" );
            }

            return wrapperList;
        }

        #endregion
    }
}
