/*
 * Setting view model for the expected-calving chart. It turns the four per-series setups of an
 * ExpectedCalvingSetup into setup rows and legend items, always in the order cows, heifers,
 * dry-offs, difference. Its ChartGraphType is the key under which the chart view model stores this
 * setting.
 */
using System.Collections.Generic;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.ExpectedCalving;
using Seldetro.Core.Attributes;
using Seldetro.Core.ViewModels.Chart;

namespace Seldetro.Core.ViewModels.ExpectedCalving.Chart
{
    [Versioning(ViewModelType.ExpectedCalvingSettingViewModel)]
    public class ExpectedCalvingSettingViewModel : ChartSettingViewModel<ExpectedCalvingSetup>
    {
        /// <summary>
        /// This chart shows no summary text for the selected series.
        /// </summary>
        public override string GetSelectedSeriesString()
        {
            return string.Empty;
        }

        public override List<SetupInfoWrapper> GetSeriesInfoWrapper()
        {
            // With no setup model the list comes back empty. Otherwise each of the four series
            // setups is passed to GetSetupInfoWrapper with its text key, icon name and hex colour.
            List<SetupInfoWrapper> seriesWrapper = new List<SetupInfoWrapper>();

            if (ProtectedSetupModel != null)
            {
                GetSetupInfoWrapper(seriesWrapper, ProtectedSetupModel.ExpectedCalvingsCowsCalculationSetup, GetTextSource("ExpectedCalving_Legend_ExpectedCalvingsCowsCalculation"), "effective_breeding", "#1999D6");
                GetSetupInfoWrapper(seriesWrapper, ProtectedSetupModel.ExpectedCalvingsHeifersCalculationSetup, GetTextSource("ExpectedCalving_Legend_ExpectedCalvingsHeifersCalculation"), "effective_breeding", "#59595C");
                GetSetupInfoWrapper(seriesWrapper, ProtectedSetupModel.ExpectedDryOffsCalculationSetup, GetTextSource("ExpectedCalving_Legend_ExpectedDryOffsCalculation"), "effective_breeding", "#B0732A");
                GetSetupInfoWrapper(seriesWrapper, ProtectedSetupModel.DifferenceExpectedCalvingsAndDryOffsCalculationSetup, GetTextSource("ExpectedCalving_Legend_DifferenceExpectedCalvingsAndDryOffsCalculation"), "effective_breeding", "#2978A0");
            }

            return seriesWrapper;
        }

        public override void BuildLegend()
        {
            // LegendItems is assigned on both paths, even when the list is empty, so a legend left
            // from an earlier setup is replaced.
            List<ChartLegendItem> legendItems = new List<ChartLegendItem>();

            if (ProtectedSetupModel == null)
            {
                LegendItems = legendItems;
                return;
            }

            // A series whose setup is null gets no legend item; the items that are added keep the
            // fixed order.
            if (ProtectedSetupModel.ExpectedCalvingsCowsCalculationSetup != null)
            {
                legendItems.AddChartLegend(ProtectedSetupModel.ExpectedCalvingsCowsCalculationSetup, SeriesNames.ExpectedCalvingsCowsCalculation);
            }

            if (ProtectedSetupModel.ExpectedCalvingsHeifersCalculationSetup != null)
            {
                legendItems.AddChartLegend(ProtectedSetupModel.ExpectedCalvingsHeifersCalculationSetup, SeriesNames.ExpectedCalvingsHeifersCalculation);
            }

            if (ProtectedSetupModel.ExpectedDryOffsCalculationSetup != null)
            {
                legendItems.AddChartLegend(ProtectedSetupModel.ExpectedDryOffsCalculationSetup, SeriesNames.ExpectedDryOffsCalculation);
            }

            if (ProtectedSetupModel.DifferenceExpectedCalvingsAndDryOffsCalculationSetup != null)
            {
                legendItems.AddChartLegend(ProtectedSetupModel.DifferenceExpectedCalvingsAndDryOffsCalculationSetup, SeriesNames.DifferenceExpectedCalvingsAndDryOffsCalculation);
            }

            LegendItems = legendItems;
        }

        public override GraphType ChartGraphType => GraphType.ExpectedCalving;
    }
}
