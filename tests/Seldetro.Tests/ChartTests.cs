/*
 * Drives the app through the host's Phone against the active farm's server to check the cow card's
 * charts, the chart setup, the group card's charts and which graph types each plan offers. A chart
 * is read as the first screen line starting with "SfChart", whose text lists each series with its
 * point count. WaitFor runs queued UI work until a condition holds, so every check after an
 * asynchronous load waits instead of asserting at once. The farm state is shared by the
 * collection's tests, so the setup test removes its saved setup in a finally block. The last test
 * calls BizModelRepository directly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Repositories;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The cow and group charts of the cards and the chart setup, on the active farm past the suspend gate.</summary>
    public sealed class ChartTests : PhoneTest
    {
        /// <summary>
        /// The collection's shared active farm; tests read its server-side State and clean up what
        /// they change in it.
        /// </summary>
        private readonly ActiveFarmFixture _farm;

        public ChartTests(ActiveFarmFixture farm)
        {
            _farm = farm;
        }

        /// <summary>The chart on the screen: its series with their point counts.</summary>
        private string Chart => Regex.Match(Phone.Screen(), "SfChart [^\n]*").Value;

        /// <summary>
        /// Both checks are needed: a series name alone could also match a chart shown by another
        /// view, for example "\"Shift2\" 30 points" belongs to the ShiftMilkChartView.
        /// </summary>
        private void WaitForChart(string view, string series) =>
            WaitFor(() => Phone.Screen().Contains($"<{view}>") && Chart.Contains(series), $"{series} on {view}");

        /// <summary>Cow 102's card from the animal list, on its chart tab (the health chart, 40 days by the hour; an insemination among its events).</summary>
        private void OpenCowChart()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_AnimalList");
            // Row gives the row number, counted from 1, of the list child showing "102", or null;
            // Do needs that number, so the list must hold the cow first.
            WaitFor(() => Row("report_list_container", "102") != null, "cow 102 in the list");
            Do($"row report_list_container {Row("report_list_container", "102")}");
            // The title check makes sure the card opened is 102's and not the card of a
            // neighbouring row.
            WaitFor(() => Phone.Screen().Contains("<CowCardView>") && Text("title") == "102", "cow 102's card");
            Do("tap tabItemGraph");
            // 960 points is 40 days times 24 hours.
            WaitForChart("HealthChartView", "\"MilkChangePercentage\" 960 points");
        }

        /// <summary>
        /// The toolbar button opens the chart type list, and row, counted from 1, picks the type.
        /// </summary>
        private void PickChart(string toolbarButton, int row)
        {
            Do("tap " + toolbarButton);
            Do($"row chart_types_list {row}");
        }

        [Fact]
        public void TheCowChartsShowTheFarmServersSeriesOfTheChartTypePicked()
        {
            OpenCowChart();
            Assert.Equal("CowChartView_Health", Text("leftText"));
            Assert.Contains("\"ActivityChange\" 960 points", Chart);
            // Tapping the open tab keeps its chart.
            Do("tap tabItemGraph");
            Assert.Contains("\"ActivityChange\" 960 points", Chart);

            // The shift yield: a series a shift, one point a day for 30 days.
            PickChart("rightImage", 3);
            // 30 points is one point a day for 30 days, and the second shift must show the same
            // count.
            WaitForChart("ShiftMilkChartView", "\"Shift1\" 30 points");
            Assert.Contains("\"Shift2\" 30 points", Chart);
            Assert.Equal("CowChartView_ShiftYield", Text("leftText"));

            // A shift unticked and cancelled stays ticked; then hidden, then the farm server's default: every shift again.
            Do("tap chart_setup_imag");
            // Row 2 of the series setup is the second shift, and tapping it toggles its tick.
            Do("row series_setup_list 2");
            Do("tap cancel_action_btn");
            Do("tap chart_setup_imag");
            Do("row series_setup_list 2");
            Do("tap apply_action_btn");
            // Applying reloads the chart asynchronously, so this waits until no Shift2 series is
            // left.
            WaitFor(() => !Chart.Contains("Shift2"), "the second shift hidden");
            Do("tap chart_setup_imag");
            Do("tap open_setup_btn");
            // Row 2 of the setup menu restores the default.
            Do("row chart_setup_menu 2");
            WaitForChart("ShiftMilkChartView", "\"Shift2\" 30 points");
        }

        [Fact]
        public void TheSetupChoosesTheSeriesShownSavesThemOnTheFarmServerAndResets()
        {
            // The saved setup lives in the shared farm state, so the finally block removes key "2"
            // even when an assertion fails.
            try
            {
                OpenCowChart();
                Do("tap chart_setup_imag");
                WaitFor(() => Phone.Screen().Contains("#1 [setup_check_box] checked \"CowChartView_MilkChangePercentage\""), "the health chart's series");
                Assert.Contains("\"CowChartView_LegendEvents\"", Phone.Screen());
                // Row 1 is the milk change series that was just seen ticked, so this tap unticks
                // it.
                Do("row series_setup_list 1");
                Do("tap apply_action_btn");
                WaitForChart("HealthChartView", "\"ActivityChange\" 960 points");
                Assert.DoesNotContain("MilkChangePercentage", Chart);
                // Cow 102's one event: its icon is drawn again, not once more for each load.
                WaitFor(() => Chart.Contains("event icons"), "the event icons");
                // Runs the remaining UI work before counting, so that an icon drawn again on each
                // load would show up as more than one.
                Phone.RunUntilIdle();
                Assert.EndsWith("; 1 event icons", Chart);
                // Applying only changes the chart, and nothing is saved on the farm server yet.
                Assert.False(_farm.State.GraphSetups.ContainsKey("2"));

                Do("tap chart_setup_imag");
                Do("tap open_setup_btn");
                // Row 1 of the setup menu saves the setup, which reaches the server
                // asynchronously, so the next line waits for it.
                Do("row chart_setup_menu 1");
                WaitFor(() => _farm.State.GraphSetups.ContainsKey("2"), "the setup saved");
                Assert.False((bool)_farm.State.GraphSetups["2"]["Series"]["MilkChangePercentage"]["IsSelected"]);

                // Restore default: the farm server's setup again, and the chart follows.
                Do("tap chart_setup_imag");
                Do("tap open_setup_btn");
                Do("row chart_setup_menu 2");
                WaitForChart("HealthChartView", "\"MilkChangePercentage\" 960 points");
                WaitFor(() => Phone.Find("series_setup_list") == null, "the setup closed");
                // Restoring the default removes the saved setup from the server.
                Assert.False(_farm.State.GraphSetups.ContainsKey("2"));
            }
            finally
            {
                _farm.State.GraphSetups.Remove("2");
            }
        }

        [Fact]
        public void TheGroupChartsShowTheGroupsSeriesAndTheHealthAndDimFilterLeavesOutSickAndFreshCows()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_GroupList");
            Do("row report_list_container 1");
            WaitFor(() => Phone.Screen().Contains("<GroupCardView>"), "the group card");
            Do("tap btn_tabItem_graph");
            WaitForChart("RoutineRuminationView", "\"GroupRoutineRuminationCalculation\" 168 points");
            WaitForChart("RoutineRuminationView", "\"GroupRoutineAverageRuminationCalculation\" 168 points");

            // Consistency, filtered: Milking 1's cows less 103 (health 80, under the farm's 86).
            PickChart("leftImage", 5);
            WaitForChart("RuminationConsistencyView", "\"GroupRuminationVariabilityByDailySummaryCalculation\" 168 points");
            // Shows compares the whole text of a single TextView anywhere inside the chart panel,
            // so a value of "2" must be a label's entire text.
            WaitFor(() => Shows(Phone.Find("chartPanel"), "2"), "the consistency of two cows");
            Assert.True(Shows(Phone.Find("chartPanel"), "95"));

            Do("tap filter_icon");
            // Unticking the health and DIM filter brings back the cow that was left out, so the
            // count rises from 2 to 3.
            Do("tap health_dim_checkbox");
            WaitFor(() => Shows(Phone.Find("chartPanel"), "3"), "the consistency of all three cows");
            Assert.True(Shows(Phone.Find("chartPanel"), "90"));
        }

        [Fact]
        public void TheCowGraphTypesFollowThePlanAndAGroupHasItsOwn()
        {
            // The repository is used directly, without the phone, although the base constructor
            // has already started an app.
            var plans = new BizModelRepository();
            // Assert.Equal compares the sequences in order, so Starter must give exactly the
            // reproduction and shift graphs, and Premium must add HealthGraph in front of them.
            Assert.Equal(new[] { GraphType.ReproductionGraph, GraphType.ShiftMilkGraph }, plans.GetGraphTypes(ApplicationPlan.Starter, EntityTypes.Cow, true));
            Assert.Equal(new[] { GraphType.HealthGraph, GraphType.ReproductionGraph, GraphType.ShiftMilkGraph }, plans.GetGraphTypes(ApplicationPlan.Premium, EntityTypes.Cow, true));
            // Only the first graph type of a group is checked.
            Assert.Equal(GraphType.RoutineRumination, plans.GetGraphTypes(ApplicationPlan.Starter, EntityTypes.Group, true).First());
        }
    }
}
