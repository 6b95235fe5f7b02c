using Android.Views;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The Dashboard, the KPI browser, the reports browser and running a report, on the active farm past the gates.</summary>
    public sealed class ReportTests : PhoneTest
    {
        /// <summary>Logs in to the active farm and opens the n-th favourite report of the Dashboard's first category (Fertility).</summary>
        private void OpenFavouriteReport(int n = 1)
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            Do($"row reports_list 1 list_view {n}");
            WaitFor(() => Phone.Screen().Contains("<ReportsView>") && Rows?.ChildCount > 0, "the report's rows");
        }

        private ViewGroup Rows => Phone.Find("Reports_MvxRecyclerView") as ViewGroup;

        private string Row(int n) => string.Join(" ", Phone.Screen().Split('\n')).Split($"#{n} \"")[1].Split('#')[0];

        [Fact]
        public void AFavouriteReportOpensWithItsRowsFromTheFarmServer()
        {
            OpenFavouriteReport();

            Assert.Equal("Report_CowsForBreeding", Text("title"));
            Assert.Equal("4", Text("row_count_text"));
            Assert.StartsWith("105\" \"Milking 2\" \"DNB\"", Row(1));
        }
    }
}
