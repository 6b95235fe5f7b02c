using System.Linq;
using Android.Views;
using FarmServer;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The expected calving report (42029) with its chart and report tabs, on the active farm past the suspend gate.</summary>
    public sealed class ExpectedCalvingTests : PhoneTest
    {
        private readonly ActiveFarmFixture _farm;

        public ExpectedCalvingTests(ActiveFarmFixture farm)
        {
            _farm = farm;
        }

        private static readonly string[] Series =
        {
            "ExpectedCalvingsCowsCalculation", "ExpectedCalvingsHeifersCalculation", "ExpectedDryOffsCalculation", "DifferenceExpectedCalvingsAndDryOffsCalculation"
        };

        /// <summary>The chart shows the farm server's four series, twelve weeks each (in the order their loads end).</summary>
        private void WaitForTheChart() =>
            WaitFor(() => Series.All(name => Phone.Screen().Contains($"\"{name}\" 12 points")), "the chart's four series");

        private void OpenExpectedCalving()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_Reports");
            Do("row reports_browser_group_list 1 reports_browser_rows_list 4");
            WaitForTheChart();
        }

        [Fact]
        public void ExpectedCalvingOpensOnItsChartOfTheFarmServerAndItsReportTabListsTheRows()
        {
            OpenExpectedCalving();
            Assert.Equal("ExpectedDryOffsAndCalvingsList", Text("title"));

            // The rows of the farm's report 42029 (other tests may have added animals to it).
            var rows = ReportHandlers.ReportAnimals(_farm.State, _farm.State.Reports.Single(r => r.Key == 42029)).Count();
            Do("tap btn_tabItem_report");
            WaitFor(() => (Phone.Find("Reports_MvxRecyclerView") as ViewGroup)?.ChildCount == rows, "the report's rows");
            Assert.Equal(rows.ToString(), Text("row_count_text"));
            Assert.Contains("\"106\" \"Dry Cows\" \"DaysPregnantCalculation\" \"240\"", Phone.Screen());
        }

        [Fact]
        public void BackOnTheChartTabTheChartIsLoadedAgain()
        {
            OpenExpectedCalving();
            Do("tap btn_tabItem_report");
            Assert.DoesNotContain("SfChart", Phone.Screen());

            Do("tap btn_tabItem_graph");
            WaitForTheChart();
            Assert.Null(Phone.Find("Reports_MvxRecyclerView"));
        }
    }
}
