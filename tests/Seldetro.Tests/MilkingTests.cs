/*
 * Drives the screens under the side menu's Milking through scripted phone commands. Results are
 * read from the dumped screen text, where a list shows as "[id] type n rows" followed by its "#n"
 * rows. Most tests open Parlour 1's milking points, change a point at the farm server and then
 * change it back. This keeps points 1 and 2 paired with 101 and 104, and points 3 and 4 free,
 * which the other tests expect. Helpers find menu items and point actions by their text instead of
 * fixed positions.
 */
using System.Linq;
using Android.App;
using Seldetro.Droid.Views;
using Seldetro.Droid.Views.Frags.EventActions;
using Seldetro.Droid.Views.Frags.QuickSort;
using Seldetro.Droid.Views.Frags.Terminal.AllMilkingPoints;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The milking terminal, from the side menu's Milking, against farm.json's Parlour 1.</summary>
    public sealed class MilkingTests : PhoneTest
    {
        /// <summary>Side menu (opened unless open), Milking, Parlour 1 opened.</summary>
        private void OpenParlour()
        {
            // The side menu's list is looked for first; home opens the menu only when it isn't
            // already shown.
            if (Phone.Find("list_view") == null)
            {
                Do("home");
            }

            // Milking is found by its title, since its row number depends on the menu; milking
            // menu row 1 is Parlour 1.
            Do($"row list_view {Row("list_view", "Menu_Milking")}");
            Do("row milkingmenu_list 1");
        }

        /// <summary>Parlour 1's milking points, opened from the milking menu.</summary>
        private void OpenMilkingPoints()
        {
            OpenParlour();
            // Row 2 is the terminal; the wait ends only when both paired points are listed.
            Do("row milkingmenu_list 2");
            WaitFor(() => Phone.Screen().Contains("[paired_points_recycler] MvxRecyclerView 2 rows"), "the paired points");
        }

        /// <summary>On the pairing screen: the cow named number, from the suggestions, saved.</summary>
        private void PairCow(string number)
        {
            Do("type milking_point_pait_input_acte_cow_id " + number);
            // Execute reports whether the command ran, so a missing first suggestion fails here
            // and not later at save.
            Assert.True(Phone.Execute("row milking_point_pait_input_acte_cow_id 1"));
            Do("tap btn_save");
        }

        /// <summary>The paired point in row n opened, its entrance-id action named action run.</summary>
        private void RunAction(int row, string action)
        {
            Do($"row paired_points_recycler {row}");
            Do("tap milking_point_fab");
            // The action is found by its text. The screen after the list's marker, minus its
            // header line, is searched for the first line ending in the quoted action, and the
            // 0-based index plus 1 is the row. With #1 "RunEntranceId_ExchangeUp" and #2
            // "RunEntranceId_Delete", Delete gives index 1, so row 2.
            var n = Phone.Screen().Split("[milking_point_entrance_id_actions_recycler_view]")[1].Split('\n').Skip(1).ToList().FindIndex(l => l.EndsWith($"\"{action}\"")) + 1;
            Do($"row milking_point_entrance_id_actions_recycler_view {n}");
        }

        /// <summary>
        /// paired is appended to the list's header, so it can be a count such as "2 rows" or a
        /// count followed by its row lines.
        /// </summary>
        private void WaitForPoints(string paired) =>
            WaitFor(() => Phone.Screen().Contains("<AllMilkingPointsView>") && Phone.Screen().Contains("[paired_points_recycler] MvxRecyclerView " + paired), "the points " + paired);

        /// <summary>
        /// Null unless the current activity is a MainView; otherwise the last fragment in its
        /// support fragment list.
        /// </summary>
        private static object ContentFragment => (ActivityHost.Current as MainView)?.SupportFragmentManager.Fragments.LastOrDefault();

        private void Menu(string title)
        {
            // The options menu is dumped as a single "menu: " line with items split by ", ".
            // Single throws unless exactly one such line exists, and the item's 0-based index plus
            // 1 is the number the menu command takes.
            var n = Phone.Screen().Split('\n').Single(l => l.StartsWith("menu: ")).Split(", ").ToList().FindIndex(i => i.EndsWith($"\"{title}\"")) + 1;
            Assert.True(Phone.Execute($"menu {n}"), $"No menu item {title}");
            // The UI is run until idle so the item's effect shows before the caller reads the
            // screen.
            Phone.RunUntilIdle();
        }

        [Fact]
        public void MilkingMenuListsTheParloursAndBackReturnsToTheMainMenu()
        {
            StartAndLogIn();
            OpenParlour();

            Assert.Contains("#1 \"Parlour 1\"\n          #2 \"MilkingMenu_Terminal\"\n          #3 \"MilkingMenu_MilkingEffectiveness\"", Phone.Screen());
            Do("tap backButton");
            WaitFor(() => Phone.Screen().Contains("<MenuView>") && !Phone.Screen().Contains("<MilkingMenuView>"), "the main menu");
        }

        [Fact]
        public void MilkingPointsShowPairedAndFreePointsTheFilterAndTheFlyout()
        {
            StartAndLogIn();
            OpenMilkingPoints();

            // Points 3 and 4 are free, and 1 and 2 hold 101 and 104. The filter keeps only point
            // 2, and a second tap restores both.
            Assert.Contains("[not_paired_points_recycler] MvxRecyclerView 2 rows\n          #1 \"3\"\n          #2 \"4\"", Phone.Screen());
            Assert.Contains("#1 \"1\" \"101\"\n          #2 \"2\" \"104\"", Phone.Screen());
            Do("tap filter");
            Assert.Contains("[paired_points_recycler] MvxRecyclerView 1 rows\n          #1 \"2\" \"104\"", Phone.Screen());
            Do("tap filter");
            Assert.Contains("[paired_points_recycler] MvxRecyclerView 2 rows", Phone.Screen());

            Do("tap info");
            Assert.Equal("AllMilkingPoints_Flyout_Title", Text("FlyoutView_TvHeader"));
        }

        [Fact]
        public void StationRinsingIsKeptByTheFarmServer()
        {
            StartAndLogIn();
            OpenMilkingPoints();
            // Rinsing is enabled and then checked after leaving and reopening the points, so the
            // screen is rebuilt from the server. It is then disabled, so the next test finds it
            // off.
            Menu("AllTerminals_EnableRinsing");
            WaitFor(() => Phone.Screen().Contains("\"AllTerminals_DisableRinsing\""), "rinsing on");

            Do("home");
            Do("tap backButton");
            OpenMilkingPoints();

            Assert.Contains("\"AllTerminals_DisableRinsing\"", Phone.Screen());
            Menu("AllTerminals_DisableRinsing");
            WaitFor(() => Phone.Screen().Contains("\"AllTerminals_EnableRinsing\""), "rinsing off");
        }

        [Fact]
        public void APointPickedFromTheSearchOpens()
        {
            StartAndLogIn();
            OpenMilkingPoints();
            var points = (AllMilkingPointsView)ContentFragment;
            // Point 2's search entity is taken from the view model and its command run inside
            // Phone.RunWork, without typing; point 2's header then shows cow 104.
            var point2 = points.ViewModel.MilkingPointSearchEntities.Single(e => e.EntityName.DisplayValue == "2");

            Phone.RunWork((System.Action)(() => points.ViewModel.SelectMilkingPointFromSearchCommand.Execute(point2)));

            WaitFor(() => Text("milking_point_header_cow_number_text_view") == "104", "point 2 with cow 104");
        }

        [Fact]
        public void PairingACowShowsItOnThePointAndDeleteFreesThePointAgain()
        {
            StartAndLogIn();
            OpenMilkingPoints();
            Do("row not_paired_points_recycler 2");
            Do("type milking_point_pait_input_acte_cow_id 10");

            // With only part of a number typed and nothing picked, save stays disabled.
            Assert.False(Phone.Find("btn_save").Enabled);
            PairCow("105");
            WaitFor(() => Text("milking_point_header_cow_number_text_view") == "105", "point 4 with cow 105");

            Do("back");
            WaitForPoints("3 rows");
            Assert.Contains("#3 \"4\" \"105\"", Phone.Screen());
            // Point 4 is row 3 of the paired list; deleting its cow returns it to the free points,
            // as the other tests expect.
            RunAction(3, "RunEntranceId_Delete");
            WaitForPoints("2 rows");
            WaitFor(() => Phone.Screen().Contains("[not_paired_points_recycler] MvxRecyclerView 2 rows\n          #1 \"3\"\n          #2 \"4\""), "point 4 free again");
        }

        [Fact]
        public void ExchangeUpAndDownSwapTheCowsOfNeighbouringPoints()
        {
            StartAndLogIn();
            OpenMilkingPoints();

            // ExchangeUp on row 2 swaps 101 and 104, and ExchangeDown on row 1 swaps them back,
            // leaving the pairing as found.
            RunAction(2, "RunEntranceId_ExchangeUp");
            WaitForPoints("2 rows\n          #1 \"1\" \"104\"\n          #2 \"2\" \"101\"");
            RunAction(1, "RunEntranceId_ExchangeDown");
            WaitForPoints("2 rows\n          #1 \"1\" \"101\"\n          #2 \"2\" \"104\"");
        }

        [Fact]
        public void QuickSortTurnsOnAndOffAtTheFarmServer()
        {
            StartAndLogIn();
            OpenMilkingPoints();
            Do("row paired_points_recycler 1");
            Do("tap milking_point_quicksort_switch");
            WaitFor(() => Text("milking_point_quicksort_text_view") == "MilkingPoint_QuickSortOn", "quick sort on");

            Do("back");
            // Reopening the point reads the switch again, so checked here means the setting was
            // kept; the second half turns it off again.
            Do("row paired_points_recycler 1");

            WaitFor(() => Phone.Screen().Contains("[milking_point_quicksort_switch] Switch checked"), "quick sort still on");
            Do("tap milking_point_quicksort_switch");
            WaitFor(() => Text("milking_point_quicksort_text_view") == "MilkingPoint_QuickSortOff", "quick sort off");
            Do("back");
            Do("row paired_points_recycler 1");
            WaitFor(() => Phone.Screen().Contains("[milking_point_quicksort_switch] Switch unchecked"), "quick sort still off");
        }

        [Fact]
        public void PointActionsChangeThePointAtTheFarmServer()
        {
            // Runs on the active farm, where this test ends with point 1 free and point 2 holding
            // 102.
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMilkingPoints();
            Do("row paired_points_recycler 2");
            Menu("MilkingPoint_OpenBackGate");
            WaitFor(() => Phone.Screen().Contains("toast: \"General_SuccessToast\""), "the gate opened");

            // Tapping the first prevent-milking effect's image keeps both points paired, but
            // afterwards the filter keeps no point, where before it kept point 2.
            Do("row milking_point_prevent_milking_recycler_view 1 milking_point_effect_header_effect_additional_image_view");
            WaitForPoints("2 rows");
            Do("tap filter");
            WaitForPoints("0 rows");
            Do("tap filter");

            RunAction(2, "RunEntranceId_ChangeCow");
            PairCow("106");
            WaitFor(() => Text("milking_point_header_cow_number_text_view") == "106", "point 2 with cow 106");
            // The actions list's row 1 then pairs 102 at point 2, replacing 106 in its header.
            Do("row milking_point_entrance_id_actions_recycler_view 1");
            PairCow("102");
            WaitFor(() => Text("milking_point_header_cow_number_text_view") == "102", "cow 102 inserted at point 2");

            Do("back");
            RunAction(1, "RunEntranceId_Remove");
            WaitForPoints("1 rows\n          #1 \"2\" \"102\"");
        }

        [Fact]
        public void TheGeneralEventOpensFromAPoint()
        {
            StartAndLogIn();
            OpenMilkingPoints();
            Do("row paired_points_recycler 1");
            Do("tap milking_point_add_event_image_button");

            WaitFor(() => ContentFragment is GeneralEventActionView, "the general event");
        }

        [Fact]
        public void QuickSortOpensFromThePointsMenu()
        {
            StartAndLogIn();
            OpenMilkingPoints();
            Do("row paired_points_recycler 1");
            Menu("QuickSort");

            WaitFor(() => ContentFragment is QuickSortView, "quick sort");
        }

        [Fact]
        public void MilkingEffectivenessShowsKpisAndAbnormalMilkingsAndKeepsTheDefaultTab()
        {
            StartAndLogIn();
            OpenParlour();
            Do("row milkingmenu_list 3");
            // The effectiveness pager first opens on page 1 of 2.
            WaitFor(() => Phone.Screen().Contains("[pager] NonSwipeableViewPager page 1 of 2"), "the cows tab");

            Assert.Contains("#1 \"MilkingEffectiveness_MilkedCows\" \"2\"", Phone.Screen());
            Assert.Contains("\"MilkingEffectiveness_TotalCows: 5\"", Phone.Screen());
            // The milked cows' gauge is built once, not once more when its view is created.
            Assert.Single(((Com.Syncfusion.Gauges.SfLinearGauge.SfLinearGauge)Phone.Find("linear_gauge")).Scales);
            // The arrow of abnormal row 1 expands it to show its cow, 104.
            Do("row abnormal_list 1 arrow");
            Assert.Contains("#1 \"MilkingEffectiveness_PreventMilking\" \"1\" [arrow] \"104\"", Phone.Screen());
            // Tapping KPI 2 moves the pager to page 2, and reopening from the milking menu opens
            // there, so the tap also set the default tab.
            Do("row KpiList 2");
            Assert.Contains("[pager] NonSwipeableViewPager page 2 of 2", Phone.Screen());

            Do("home");
            Do("row milkingmenu_list 3");
            WaitFor(() => Phone.Screen().Contains("[pager] NonSwipeableViewPager page 2 of 2\n          <MilkingInWeightView>"), "the milk tab kept as the default");
        }
    }
}
