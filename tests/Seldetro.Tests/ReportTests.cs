/*
 * Runs the Dashboard and report screens through scripted phone commands, reading rows and dialogs
 * from the dumped screen text. It checks that favourites, sorts and do-not-breed reach the farm
 * server by reopening the screens afterwards. Report rows come from Reports_MvxRecyclerView and
 * are parsed the same way as list rows. The other two classes need no phone. One builds filter and
 * sort strings through the filter screen's dialogs. The other checks the plan rule for upgrade
 * teasers, reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Views;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Filters;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.ViewModels.Reports;
using Seldetro.Core.ViewModels.Setup.Filters;
using Seldetro.Core.ViewModels.Setup.Filters.FilterDailogs;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The Dashboard, the KPI browser, the reports browser and running a report, on the active farm past the gates.</summary>
    public sealed class ReportTests : PhoneTest
    {
        /// <summary>Logs in to the active farm and opens the n-th favourite report of the Dashboard's first category (Fertility).</summary>
        private void OpenFavouriteReport(int n = 1)
        {
            // reports_list 1 list_view n is the n-th report inside the Dashboard's first category.
            StartAndLogIn(ActiveFarmFixture.Ip);
            Do($"row reports_list 1 list_view {n}");
            // Both the report screen and its first rows must be there before the caller reads Row.
            WaitFor(() => Phone.Screen().Contains("<ReportsView>") && Rows?.ChildCount > 0, "the report's rows");
        }

        private ViewGroup Rows => Phone.Find("Reports_MvxRecyclerView") as ViewGroup;

        /// <summary>
        /// The screen lines are joined with spaces, split at the "#n \"" that opens row n, and cut
        /// at the next '#'. For #1 "105" "Milking 2" followed by #2 "104", this yields 105"
        /// "Milking 2" with a trailing space, so tests match prefixes such as 105\". Index [1]
        /// throws when row n isn't on screen.
        /// </summary>
        private string Row(int n) => string.Join(" ", Phone.Screen().Split('\n')).Split($"#{n} \"")[1].Split('#')[0];

        /// <summary>
        /// The quote after the animal keeps "10" from matching a row of 105.
        /// </summary>
        private void WaitForFirstRow(string animal) => WaitFor(() => Rows?.ChildCount > 0 && Row(1).StartsWith(animal + "\""), $"{animal} first");

        [Fact]
        public void AFavouriteReportOpensWithItsRowsFromTheFarmServer()
        {
            OpenFavouriteReport();

            Assert.Equal("Report_CowsForBreeding", Text("title"));
            // The count is the bare total with no filter; filtered, it reads shown/total, as 2/4
            // below.
            Assert.Equal("4", Text("row_count_text"));
            Assert.StartsWith("105\" \"Milking 2\"", Row(1));
        }

        [Fact]
        public void ARowsBreedingWindowOpensInItsDialog()
        {
            OpenFavouriteReport();
            // Row 104 is found by its first cell; Single fails unless exactly one row starts with
            // it.
            var row = Enumerable.Range(1, Rows.ChildCount).Single(n => Row(n).StartsWith("104\""));

            Do($"row Reports_MvxRecyclerView {row} canvas");
            WaitFor(() => Phone.Screen().Contains("<BreedingWindowDialogView>"), "the breeding window");
            // All quoted texts after the dialog's marker are collected in screen order, and the
            // first four are compared.
            var texts = Regex.Matches(Phone.Screen().Split("<BreedingWindowDialogView>")[1], "\"([^\"]*)\"").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "104", "Milking 2", "Enum_LactationStatuses_Fresh", "0 Hours" }, texts.Take(4));

            Do("tap header_cancel_image");
            Assert.DoesNotContain("<BreedingWindowDialogView>", Phone.Screen());
        }

        [Fact]
        public void OnTheSuspendedFarmAFavouriteReportTapStopsAtTheGate()
        {
            // StartAndLogIn with no address uses the suspended farm, where the report tap must
            // stop at the suspended notice.
            StartAndLogIn();

            Do("row reports_list 1 list_view 1");

            WaitFor(() => Phone.Screen().Contains("AboutView_SuspendedTitle"), "the suspended message");
            Assert.DoesNotContain("<ReportsView>", Phone.Screen());
        }

        [Fact]
        public void TheKpiBrowserShowsTheKpisOfTheTappedCategoryAndOpensAndClosesThem()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);

            Do("row reports_list 1 kpi_row");
            // The first category has two KPIs, and the first opens expanded with its description.
            WaitFor(() => Phone.Screen().Contains("<KpiBrowserView>") && (Phone.Find("kpiList_recyclerView") as ViewGroup)?.ChildCount == 2, "the Fertility KPIs");
            Assert.StartsWith("Enum_KpiName_HRP\" \"33.3%\" \"Discription_KpiName_HRP\"", Row(1));
            Assert.StartsWith("Enum_KpiName_HDR\" \"80%\"", Row(2));

            // Collapsing the first KPI hides its description; pull to refresh reloads the list and
            // opens it again.
            Do("row kpiList_recyclerView 1 kpiControl_extendImage");
            Assert.DoesNotContain("Discription_KpiName_HRP", Phone.Screen());
            Do("pull swipe_refresh_layout");
            WaitFor(() => Phone.Screen().Contains("Discription_KpiName_HRP"), "the favourite KPI open again after the refresh");
        }

        [Fact]
        public void TheReportsBrowserOpensAReportAndSetsAndClearsAFavouriteThatTheDashboardFollows()
        {
            // The Dashboard text showing Report_ExpectedCalvings as a favourite next to
            // Report_PregnancyCheck.
            const string favourite = "\"Report_PregnancyCheck\" \"2\" \"Report_ExpectedCalvings\" \"2\"";
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_Reports");
            WaitFor(() => Phone.Screen().Contains("#4 \"Herd\" \"Report_HerdOverview\" \"9\""), "the reports by category");
            Do("row reports_browser_group_list 1 reports_browser_rows_list 3");
            WaitFor(() => Text("title") == "Report_ExpectedCalvings" && Rows?.ChildCount == 2, "the report");
            Do("back");

            // Swiping the row shows its favourite action and tapping the row toggles it: the first
            // time sets the favourite, the second time clears it.
            Do("swipe reports_browser_group_list 1 reports_browser_rows_list 3 left");
            Do("row reports_browser_group_list 1 reports_browser_rows_list 3");
            WaitFor(() => Phone.Screen().Contains("General_DoneToast"), "the favourite set");
            Do("back");
            WaitFor(() => Phone.Screen().Contains("<DashboardView>") && Phone.Screen().Contains(favourite), "the new favourite on the Dashboard");

            OpenMenu("Menu_Reports");
            Do("swipe reports_browser_group_list 1 reports_browser_rows_list 3 left");
            Do("row reports_browser_group_list 1 reports_browser_rows_list 3");
            Do("back");
            WaitFor(() => Phone.Screen().Contains("<DashboardView>") && !Phone.Screen().Contains(favourite), "the favourite cleared on the Dashboard");
        }

        [Fact]
        public void ARowOffersTheActionsOfItsAnimalAndDoNotBreedOffIsSentToTheFarmServer()
        {
            OpenFavouriteReport();

            Do("swipe Reports_MvxRecyclerView 2 left");
            // Row 2 offers breeding and do-not-breed. Swiping row 1 closes row 2's actions, and
            // row 1, marked DNB, offers allow_breeding instead.
            Assert.Contains("\"70\" \"breeding\" \"do_not_breed\" \"quicksort\"", Row(2));
            Do("swipe Reports_MvxRecyclerView 1 left");
            Assert.Contains("\"DNB\" \"DIMCalculation\" \"130\" \"allow_breeding\" \"quicksort\"", Row(1));
            Assert.DoesNotContain("breeding", Row(2));

            // Action 1 on row 1 allows breeding; on reopening, 105 shows DIMCalculation right
            // after its group, with no DNB badge.
            Do("row Reports_MvxRecyclerView 1 reports_action_list 1");
            WaitFor(() => Phone.Screen().Contains("General_DoneToast"), "the done notice");
            Do("back");
            WaitForDashboard();
            Do("row reports_list 1 list_view 1");
            WaitFor(() => Rows?.ChildCount == 4 && Row(1).StartsWith("105\" \"Milking 2\" \"DIMCalculation\""), "105 without its do-not-breed badge");

            // The herd overview offers an abortion to the pregnant cow, a Renrevel tag to the heifer without one, a group change to both.
            Do("back");
            WaitForDashboard();
            OpenMenu("Menu_Reports");
            Do("row reports_browser_group_list 4 reports_browser_rows_list 1");
            WaitFor(() => Text("title") == "Report_HerdOverview" && Rows?.ChildCount > 0, "the herd overview");
            // Each animal's row is found by its text and swiped, and the row's trimmed text must
            // end with the expected actions.
            foreach (var (animal, actions) in new[] { ("101", "\"culling\" \"abortion\" \"group\""), ("202", "\"culling\" \"tag_assign\" \"group\"") })
            {
                var row = Row("Reports_MvxRecyclerView", animal).Value;
                Do($"swipe Reports_MvxRecyclerView {row} left");
                Assert.EndsWith(actions, Row(row).Trim());
            }
        }

        [Fact]
        public void AReportIsSortedFilteredAndClearedThroughItsPanel()
        {
            OpenFavouriteReport();

            Do("tap filter_icon");
            Do("tap sort_button");
            // Sort row 2, descending and only applied, puts 202 first.
            Do("row list_view 2");
            Do("tap descending_btn");
            Do("tap apply_action_btn");
            WaitForFirstRow("202");

            Do("tap filter_icon");
            Do("tap filter");
            Do("row list_view 2");
            // Filter row 2 with dialog option 4 leaves 2 of the 4 rows, 105 first; clear_btn
            // brings the count back to 4.
            Do("row dialog_filter_list 4");
            Do("tap FilterDailog_btnApply");
            Do("tap apply_action_btn");
            WaitFor(() => Text("row_count_text") == "2/4", "the filtered count");
            Assert.StartsWith("105\"", Row(1));

            Do("tap filter_icon");
            Do("tap clear_btn");
            WaitFor(() => Text("row_count_text") == "4", "all rows again");
        }

        [Fact]
        public void ASavedSortIsKeptByTheFarmServerAndTheReportIsSharedAsAPdf()
        {
            // Deleting the PDF first keeps a file from an earlier run from ending the wait;
            // File.Delete ignores a missing file.
            var pdf = Path.Combine(Akavache.BlobCache.DataFolder, "Report_PregnancyCheck.pdf");
            File.Delete(pdf);
            OpenFavouriteReport(2);
            WaitForFirstRow("102");

            Do("tap filter_icon");
            Do("tap sort_button");
            Do("row list_view 1");
            Do("tap descending_btn");
            Do("tap save_setup_btn");
            // Sort row 1, descending and saved, puts 201 first, and reopening from the Dashboard
            // still does, so the server kept it.
            WaitForFirstRow("201");
            Do("back");
            WaitForDashboard();
            Do("row reports_list 1 list_view 2");
            WaitForFirstRow("201");

            // The share item may not be there yet, so its tap is retried until Execute succeeds.
            WaitFor(() => Phone.Execute("tap share_report"), "the share menu item");
            // More than 4 bytes are awaited so the file isn't empty and the four-character header
            // read below exists; a PDF begins with %PDF.
            WaitFor(() => File.Exists(pdf) && new FileInfo(pdf).Length > 4, "the PDF");
            Assert.Equal("%PDF", File.ReadAllText(pdf).Substring(0, 4));
        }
    }

    /// <summary>The filter and sort strings the report sends, built from the choices in the filter dialogs and the sort screen.</summary>
    public sealed class ReportSortFilterRuleTests
    {
        /// <summary>Picks the filter in the filter screen, fills its dialog and saves it, as the user does.</summary>
        private static FilterModel Filter(string key, FilterType type, Action<BaseFilterDailogViewModel> fill)
        {
            // The screen's command opens the dialog for this filter, the caller fills it, and
            // SaveCommand writes the choice back into the same FilterModel, which is returned.
            var filter = new FilterModel { Key = key, FilterType = type };
            var screen = new FiltersViewModel();
            screen.FilterSelectedCommand.Execute(filter);
            fill(screen.FilterDialogViewModel);
            screen.FilterDialogViewModel.SaveCommand.Execute(null);
            return filter;
        }

        [Fact]
        public void TheFilterAndSortStringsFollowTheChoices()
        {
            var model = new SortFilterModel
            {
                FilterOptions = new List<FilterModel>
                {
                    Filter("LactationNumberCalculation", FilterType.Numeric, d =>
                    {
                        // The cast throws if the dialog opened for a Numeric filter isn't the
                        // numeric one.
                        var numeric = (FilterDailogNumericViewModel)d;
                        numeric.SelectedCondition = FilterCondition.GreaterThan;
                        numeric.FromValue = 1;
                    }),
                    Filter("DIMCalculation", FilterType.Numeric, d =>
                    {
                        var numeric = (FilterDailogNumericViewModel)d;
                        numeric.SelectedCondition = FilterCondition.Between;
                        numeric.FromValue = 10;
                        numeric.ToValue = 20.5;
                    })
                },
                SortOptionSelected = new SortModel { Key = "DIMCalculation", IsAscending = false }
            };

            // GreaterThan 1 gives "Gt 1" and Between 10 and 20.5 gives "IRn (10,20.5)", joined
            // with And in list order. A descending sort sends -key; ascending sends the bare key
            // and saves +key.
            Assert.Equal("LactationNumberCalculation Gt 1 And DIMCalculation IRn (10,20.5)", model.FilterText);
            Assert.Equal("-DIMCalculation", model.SortText);
            model.SortOptionSelected = new SortModel { Key = "DIMCalculation", IsAscending = true };
            Assert.Equal("DIMCalculation", model.SortText);
            Assert.Equal("+DIMCalculation", model.SortTextForSaveModel);
        }

        [Fact]
        public void AFilterWithAnEmptyValueIsRefused()
        {
            var empty = Filter("LactationNumberCalculation", FilterType.Numeric, d => { });
            var halfRange = Filter("DIMCalculation", FilterType.Numeric, d =>
            {
                var numeric = (FilterDailogNumericViewModel)d;
                numeric.SelectedCondition = FilterCondition.NotBetween;
                numeric.FromValue = 10;
            });

            // An untouched dialog and a NotBetween with no to value both leave HasValue off, so
            // FilterText skips both and is empty.
            Assert.False(empty.HasValue);
            Assert.False(halfRange.HasValue);
            Assert.Equal("", new SortFilterModel { FilterOptions = new List<FilterModel> { empty, halfRange } }.FilterText);
        }
    }

    /// <summary>Which missing report categories get the plan's upgrade teaser in the reports browser.</summary>
    public sealed class ReportsBrowserTeaserRuleTests
    {
        [Theory]
        [InlineData(ApplicationPlan.Starter, ReportCategory.Health, true)]
        [InlineData(ApplicationPlan.Starter, ReportCategory.Group, true)]
        [InlineData(ApplicationPlan.Starter, ReportCategory.Sorting, false)]
        [InlineData(ApplicationPlan.Advanced, ReportCategory.Group, true)]
        [InlineData(ApplicationPlan.Advanced, ReportCategory.Health, false)]
        [InlineData(ApplicationPlan.Premium, ReportCategory.Group, false)]
        [InlineData(null, ReportCategory.Group, false)]
        public void TheTeaserFollowsThePlan(ApplicationPlan? plan, ReportCategory category, bool teaser)
        {
            // The rule is private, so it is found by name; if the name changes, GetMethod returns
            // null and Invoke throws.
            var rule = typeof(ReportsBrowserViewModel).GetMethod("IsTeaserAvailableForCategory", BindingFlags.NonPublic | BindingFlags.Instance);

            // Invoke returns the boxed bool. Starter teases Health and Group but not Sorting.
            // Advanced teases Group but not Health. Premium and no plan tease none.
            Assert.Equal(teaser, rule.Invoke(new ReportsBrowserViewModel(), new object[] { plan, category }));
        }
    }
}
