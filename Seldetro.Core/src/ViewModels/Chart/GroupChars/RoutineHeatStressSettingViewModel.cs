/*
 * Setting logic for the routine heat stress chart over GroupHeatStressSetupModel. It turns the
 * current panting, rumination and eating series into legend items chosen by ShowInLegend, a
 * comma-joined string of series chosen by IsSelected, and setup rows whose titles carry a "%"
 * prefix. Because the legend and the string use different flags, a series can appear in one
 * without the other.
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
    [Versioning( type: ViewModelType.RoutineHeatStressSettingViewModel , version: "1.0" )]
    public class RoutineHeatStressSettingViewModel : ChartSettingViewModel<GroupHeatStressSetupModel>
    {
        #region Override

        public override GraphType ChartGraphType => GraphType.RoutineHeatStress;

        public override void BuildLegend ( )
        {
            var legendList = new List<ChartLegendItem>();

            // Returns without assigning, so LegendItems keeps its previous list when there is no
            // setup.
            if ( ProtectedSetupModel == null || ProtectedSetupModel.Series == null )
            {
                return;
            }

            // The legend follows ShowInLegend, not IsSelected.
            if ( ProtectedSetupModel.Series.CurrentPanting.ShowInLegend )
            {
                legendList.Add( Helpers.ChartHelper.GetChartLegendItem( SeriesNames.CurrentPanting ) );
            }

            if ( ProtectedSetupModel.Series.CurrentRumination.ShowInLegend )
            {
                // Only the rumination entry is restyled as an area series with zero stroke
                // thickness and an area icon. Panting and eating keep the helper's default look.
                var legend = Helpers.ChartHelper.GetChartLegendItem( SeriesNames.CurrentRumination );
                legend.IconName = "graph_series_area";
                legend.Setting.SeriesType = SeriesTypes.Area;
                legend.Setting.StrokeThickness = 0;
                legendList.Add( legend );
            }

            if ( ProtectedSetupModel.Series.CurrentEating.ShowInLegend )
            {
                legendList.Add( Helpers.ChartHelper.GetChartLegendItem( SeriesNames.CurrentEating ) );
            }

            LegendItems = legendList;
        }

        public override string GetSelectedSeriesString ( )
        {
            string series = null;
            // Null is returned with no setup and also when no series is selected.
            if ( ProtectedSetupModel is null || ProtectedSetupModel.Series is null )
            {
                return null;
            }

            // Appended in rumination, eating, panting order, with a comma after the first two
            // only. For example, eating alone gives "CurrentEating," and panting alone gives
            // "CurrentPanting".
            if ( ProtectedSetupModel.Series.CurrentRumination.IsSelected )
            {
                series += $"{SeriesNames.CurrentRumination},";
            }

            if ( ProtectedSetupModel.Series.CurrentEating.IsSelected )
            {
                series += $"{SeriesNames.CurrentEating},";
            }

            if ( ProtectedSetupModel.Series.CurrentPanting.IsSelected )
            {
                series += $"{SeriesNames.CurrentPanting}";
            }

            return series;
        }

        public override List<SetupInfoWrapper> GetSeriesInfoWrapper ( )
        {
            List<SetupInfoWrapper> wrapperList = new List<SetupInfoWrapper>();

            if ( ProtectedSetupModel != null && ProtectedSetupModel.Series != null )
            {
                var setupInfo = ProtectedSetupModel.Series;
                // The "%" is joined ahead of the translated title. ChartSetupViewModel matches
                // rows by title only for shift milk, so this prefix does not affect that matching.
                // All three rows use the area icon.
                GetSetupInfoWrapper( wrapperList , setupInfo.CurrentPanting , "%" + GetTextSource( "CowChartSetupView_SeriesCurrentPanting" ) , "graph_series_area" , "#E42420" );
                GetSetupInfoWrapper( wrapperList , setupInfo.CurrentRumination , "%" + GetTextSource( "CowChartSetupView_SeriesCurrentRumination" ) , "graph_series_area" , "#AA64AA" );
                GetSetupInfoWrapper( wrapperList , setupInfo.CurrentEating , "%" + GetTextSource( "CowChartSetupView_SeriesCurrentEating" ) , "graph_series_area" , "#56BFB4" );
            }

            return wrapperList;
        }

        #endregion
    }
}
