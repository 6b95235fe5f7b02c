/*
 * Drives a single-graph chart of expected calvings and dry-offs, made of four series that can each
 * be switched on in a setup. SetCurrentChartSetting is the entry point. It first awaits the data
 * fetch, which stores GraphResult and builds a setting view model from ExpectedCalvingSetup. It
 * then either takes the setting kept under GraphType.ExpectedCalving in the shared _chartSettings
 * dictionary or falls back to a fresh one. HandleYAxisResolution reads the same setup to decide
 * which series count toward the y-axis range.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.ExpectedCalving;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.ViewModels.Cards;
using Seldetro.Core.Services;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using System.Linq;
using Seldetro.Core.ViewModels.Chart;

namespace Seldetro.Core.ViewModels.ExpectedCalving.Chart
{
    [Versioning(ViewModelType.ExpectedCalvingChartViewModel)]
    public class ExpectedCalvingChartViewModel : BaseChartViewModel
    {
        /// <summary>
        /// Holds which of the four series are switched on; it is created with all four enabled on
        /// the first successful load and reused on later loads.
        /// </summary>
        private ExpectedCalvingSetup _expectedCalvingSetup;
        private List<ChartLegendItem> _displayLegendItems;

        public ExpectedCalvingSetup ExpectedCalvingSetup
        {
            get => _expectedCalvingSetup;
            set => SetProperty(ref _expectedCalvingSetup, value);
        }

        public List<ChartLegendItem> DisplayLegendItems
        {
            get => _displayLegendItems;
            set => SetProperty(ref _displayLegendItems, value);
        }

        /// <summary>
        /// Hides the setup menu for this chart and turns on the base's at-least-one-choice flag.
        /// </summary>
        public ExpectedCalvingChartViewModel(IBaseEntityCardViewModel parentCard, Action<string> setLeftTextToolbar) : base(parentCard, setLeftTextToolbar)
        {
            HasSetupMenu = false;
            EnforceSetupMustHaveAtLeastOneChoice = true;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // HasData is true only when an earlier fetch has stored a graph result.
            HasData = GraphResult != null;
        }

        public override async Task SetCurrentChartSetting()
        {
            // The fetch runs first because UpdateSetup replaces CurrentChartSetting; the lines
            // below may then override it with a stored setting.
            await GetGraphResultPrematurely();

            if (_chartSettings != null && _chartSettings.ContainsKey(GraphType.ExpectedCalving))
                CurrentChartSetting = _chartSettings[GraphType.ExpectedCalving];
            else
                CurrentChartSetting = null;

            // A stored setting without a setup, or no stored setting at all, is replaced by a
            // fresh setting bound to ExpectedCalvingSetup, so CurrentChartSetting is never null
            // after this block.
            if (CurrentChartSetting?.HasSetup != true)
            {
                var expectedCalvingSetting = new ExpectedCalvingSettingViewModel();
                expectedCalvingSetting.SetSetupModel(ExpectedCalvingSetup);
                CurrentChartSetting = expectedCalvingSetting;
            }

            // The chosen setting is written back under the same key so that later calls find it;
            // when _chartSettings is null, nothing is stored.
            if (CurrentChartSetting != null)
                _chartSettings?.AddOrUpdate(GraphType.ExpectedCalving, CurrentChartSetting);
            else
                BuildLegend();
        }

        /// <summary>
        /// There is nothing to do here, because GetGraphResultPrematurely loads the data inside
        /// SetCurrentChartSetting.
        /// </summary>
        public override Task SetGraphResult()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only one graph type exists, so the selector is hidden and that type is both the last
        /// item and the selected one.
        /// </summary>
        public override void SetPossibleGraphTypes()
        {
            IsVisibleSelectedGraphView = false;
            var expectedCalvingGraphType = new ChartTypeItem(GraphType.ExpectedCalving, 0) { IsLast = true };
            GraphTypesItems = new List<ChartTypeItem>() { expectedCalvingGraphType };
            SelectedGraph = expectedCalvingGraphType;
        }

        public override Task SetChartType(ChartTypeItem graphType)
        {
            SelectedGraph = graphType;
            return Task.CompletedTask;
        }

        public override Task<WebResult<GraphResultModel>> GetGraphResult(int cowId, int graphId, string series = null, string events = null, string days = null)
        {
            return null;
        }

        /// <summary>
        /// The category label shows the point's month and year. The legend whose setting matches
        /// seriesName gets the value and the warning colour unless it is missing or marked empty.
        /// Any value containing "nan" in any letter case, such as "NaN", is shown as an empty
        /// string.
        /// </summary>
        public override void UpDateLegendDateAndTime(string val, DateTime date, SeriesNames seriesName, bool isWarning)
        {
            CategoryValue = AppServices.DateTimeProvider.GetDateTimeFormatted(date, "MMM yyyy");

            var legend = LegendItems.FirstOrDefault(l => l.Setting.SeriesName == seriesName);

            if (legend != null && !legend.IsEmpty)
            {
                legend.Value = val.ToLower().Contains("nan") ? string.Empty : val;
                legend.SetWarningColor(isWarning);
            }
        }

        /// <summary>
        /// Returns the y-axis step and top for the enabled series, with -1 meaning unset; cows and
        /// heifers are summed before being compared with dry-offs and the difference. Example: cows
        /// 30, heifers 12, dry-offs 20 and difference 5 give a range maximum of 42, a step of
        /// Ceiling(42 / 10.0) = 5 and a top of ((int)(42 / 5) + 1) * 5 = (8 + 1) * 5 = 45.
        /// </summary>
        public (double yInterval, int maxY) HandleYAxisResolution()
        {
            int maxY = -1;
            double yInterval = -1;
            double? maxY1 = -1, maxY2 = -1, maxY3 = -1, maxY4 = -1;
            if (((ExpectedCalvingSetup)CurrentChartSetting?.ProtectedSetupModel)?.ExpectedCalvingsCowsCalculation ?? false)
            {
                maxY1 = ChartHelper.FindSeriesMaxValue(GraphResult.Series, SeriesNames.ExpectedCalvingsCowsCalculation);
            }
            if (((ExpectedCalvingSetup)CurrentChartSetting?.ProtectedSetupModel)?.ExpectedCalvingsHeifersCalculation ?? false)
            {
                maxY2 = ChartHelper.FindSeriesMaxValue(GraphResult.Series, SeriesNames.ExpectedCalvingsHeifersCalculation);
            }
            if (((ExpectedCalvingSetup)CurrentChartSetting?.ProtectedSetupModel)?.ExpectedDryOffsCalculation ?? false)
            {
                maxY3 = ChartHelper.FindSeriesMaxValue(GraphResult.Series, SeriesNames.ExpectedDryOffsCalculation);
            }
            if (((ExpectedCalvingSetup)CurrentChartSetting?.ProtectedSetupModel)?.DifferenceExpectedCalvingsAndDryOffsCalculation ?? false)
            {
                maxY4 = ChartHelper.FindSeriesMaxValue(GraphResult.Series, SeriesNames.DifferenceExpectedCalvingsAndDryOffsCalculation);
            }

            // A series that is switched off keeps its -1, which has a value, so this returns early
            // only when all four were looked up and every lookup gave null.
            if (!maxY1.HasValue && !maxY2.HasValue && !maxY3.HasValue && !maxY4.HasValue)
                return (yInterval, maxY);
            
            // Max skips nulls, and the cows-plus-heifers sum is null if either part is null; for
            // example, {42, 20, 5} gives 42.
            var rangeMaxY = new double?[3] {maxY1 + maxY2, maxY3, maxY4}.Max();
            var yMaxInt = (int)(rangeMaxY ?? 0);
            // Below 10 the step is 1 and maxY is returned as -1.
            if (yMaxInt < 10)
            {
                yInterval = 1;
                return (yInterval, maxY);
            }
            
            // The step is a tenth of the maximum rounded up, and the top is the next multiple of
            // the step strictly above the maximum: 40 gives a step of 4 and a top of (10 + 1) * 4
            // = 44.
            yInterval = Math.Ceiling(yMaxInt / 10.0d);
            maxY = (((int)(yMaxInt / yInterval) + 1) * (int)yInterval);

            return (yInterval, maxY);
        }

        /// <summary>
        /// Loads the graph data and builds the setup from it. IsLoading covers the whole call and
        /// is cleared in finally even after an exception, which is logged rather than rethrown.
        /// </summary>
        private async Task GetGraphResultPrematurely()
        {
            try
            {
                IsLoading = true;

                var result = await AppServices.DataService.GetExpectedCalvingGraph(20);

                // Only a successful result with data updates state; any other result shows the
                // internal server error and leaves GraphResult as it was.
                if (result.SucessWithData)
                {
                    GraphResult = result.Data;
                    UpdateSetup();
                    HasData = true;
                    ViewModelInitialize = true;
                }
                else
                {
                    ErrorHelper.ShowInternalServerError();
                }
            }
            catch (System.Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void UpdateSetup()
        {
            // The default of all four series on applies only when no setup exists yet, so a setup
            // made earlier survives reloads.
            if (ExpectedCalvingSetup == null)
            {
                ExpectedCalvingSetup = new ExpectedCalvingSetup
                {
                    ExpectedCalvingsCowsCalculation = true,
                    ExpectedCalvingsHeifersCalculation = true,
                    ExpectedDryOffsCalculation = true,
                    DifferenceExpectedCalvingsAndDryOffsCalculation = true
                };
            }
            var expectedCalvingSetting = new ExpectedCalvingSettingViewModel();
            expectedCalvingSetting.SetSetupModel(ExpectedCalvingSetup);
            CurrentChartSetting = expectedCalvingSetting;
        }

        /// <summary>
        /// Builds a legend with all four series in a fixed order, whichever of them are switched
        /// on.
        /// </summary>
        private void BuildLegend()
        {
            var legendItems = new List<ChartLegendItem>()
            {
                ChartHelper.GetChartLegendItem(SeriesNames.ExpectedCalvingsCowsCalculation),
                ChartHelper.GetChartLegendItem(SeriesNames.ExpectedCalvingsHeifersCalculation),
                ChartHelper.GetChartLegendItem(SeriesNames.ExpectedDryOffsCalculation),
                ChartHelper.GetChartLegendItem(SeriesNames.DifferenceExpectedCalvingsAndDryOffsCalculation),
            };
            LegendItems = legendItems;
        }
    }
}
