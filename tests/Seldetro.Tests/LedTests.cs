/*
 * Tests LED lighting on the active-farm fixture through Settings, the LED report, the working list
 * of LED tasks and a report's menu, plus the cases where LED operation is forced off. Tests that
 * need rows copy them from Seed, a fresh load of farm.json, into the shared state before opening
 * the app. They do this because other tests delete, add or disable rows. MenuRow and
 * ToggleLedOperation find list items by their row number in the screen dump. The toggle test
 * switches LED operation back on at its end, so later tests see the menu item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Views;
using Android.Widget;
using FarmServer;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>LED lighting jobs on the active farm (past the suspend gate).</summary>
    public sealed class LedTests : PhoneTest
    {
        /// <summary>A fresh farm of farm.json, whose rows a test puts back on the server before it starts.</summary>
        private static FarmState Seed => FarmState.Load(Path.Combine(AppContext.BaseDirectory, "farm.json"));


        private readonly ActiveFarmFixture _farm;

        public LedTests(ActiveFarmFixture farm)
        {
            _farm = farm;
        }

        [Fact]
        public void LedOperationIsSwitchedOffAndOnAndTheMenuFollows()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            Do("home");
            // With LED operation on, the side menu offers the LED report.
            Assert.NotNull(MenuRow("Menu_LedReport"));

            ToggleLedOperation("General_Disabled");
            Do("back");
            WaitForDashboard();
            Do("home");
            // After LED operation is disabled and the app returns to the dashboard, the menu no
            // longer shows the report.
            Assert.Null(MenuRow("Menu_LedReport"));

            ToggleLedOperation("General_Enabled");
        }

        [Fact]
        public void LedOperationIsForcedOffOnASuspendedFarm()
        {
            // No address means the default farm, on which LED operation is expected to be off and
            // locked.
            StartAndLogIn();
            Do("home");
            Assert.Null(MenuRow("Menu_LedReport"));

            Do($"row list_view {MenuRow("Menu_Settings")}");
            WaitFor(() => Row("list_view", "MenuItemLedSetting") != null, "the LED settings item");
            // Rows are numbered from 1 and children from 0, so row 3 is child 2.
            var item = (Phone.Find("list_view") as ViewGroup).GetChildAt(Row("list_view", "MenuItemLedSetting").Value - 1);
            Assert.True(Shows(item, "General_Disabled"));
            // The settings item shows Disabled and cannot be used, so it cannot be switched on.
            Assert.False(item.Enabled);
        }

        [Fact]
        public void LedReportListsTheLitAnimalsOpensTheirCardAndTurnsThemOff()
        {
            _farm.State.LitAnimals = Seed.LitAnimals;
            OpenOnTheActiveFarm("Menu_LedReport");
            WaitFor(() => Row("led_animals_view", "102") != null, "the lit cow 102 in the LED report");

            Do($"row led_animals_view {Row("led_animals_view", "102")}");
            Assert.NotNull(Phone.Find("go_to_animal_card_button"));
            // Closes the animal's header before the turn-off icon is tapped.
            Do("tap header_cancel_image");
            Do("tap turn_led_off_image");

            WaitFor(() => (Phone.Find("led_animals_view") as ViewGroup)?.ChildCount == 0, "an empty LED report");
        }

        [Fact]
        public void LedTasksAreListedDisabledAndDeleted()
        {
            _farm.State.LedTasks = Seed.LedTasks;
            OpenOnTheActiveFarm("Menu_WorkingList");
            WaitFor(() => Row("led_entities_grid", "Vet visit") != null, "the LED tasks");

            Do($"row led_entities_grid {Row("led_entities_grid", "Report_HealthAlerts")} ToggleButtonIsActive");
            // Task 1 is expected to be the health alerts task whose toggle was tapped.
            WaitFor(() => !(bool)_farm.State.LedTasks.Single(t => (int)t["Id"] == 1)["IsEnabled"], "the task disabled on the farm server");
            Do($"row led_entities_grid {Row("led_entities_grid", "Vet visit")} deletebtn");
            Do("tap delete_list_dialog_yes_button");

            WaitFor(() => Row("led_entities_grid", "Vet visit") == null, "the deleted task gone from the list");
            // Seed holds two tasks, so one is left after the delete.
            Assert.Single(_farm.State.LedTasks);
        }

        [Fact]
        public void LedTaskIsCreatedByReportAndEdited()
        {
            _farm.State.LedTasks = Seed.LedTasks;
            OpenOnTheActiveFarm("Menu_WorkingList");
            Do("tap add");
            Do("type led_task_start_time 05:30");
            Do("type led_task_end_time 07:00");
            // The second report and the second day are expected to save as ReportId 2 and WeekDays
            // [2].
            Do("row led_task_reports 2");
            Do("row led_task_days 2");
            Do("tap btn_save");
            WaitFor(() => Row("led_entities_grid", "Report_PregnancyCheck") != null, "the new task in the list");
            // Holds the server's task object from before the edit. The EndTime check below reads
            // the same object.
            var task = _farm.State.LedTasks.Last();
            Assert.Equal(2, (int)task["ReportId"]);
            Assert.Equal(new[] { 2 }, task["WeekDays"].ToObject<int[]>());

            Do($"row led_entities_grid {Row("led_entities_grid", "Report_PregnancyCheck")} ledTaskName");
            Do("type led_task_end_time 09:00");
            Do("tap btn_save");

            WaitFor(() => Row("led_entities_grid", "05:30-09:00") != null, "the edited hours in the list");
            // 09:00 is saved as seconds from midnight: 9 × 3600 = 32400.
            Assert.Equal(9 * 3600, (int)task["EndTime"]);
        }

        [Fact]
        public void LedTaskIsSavedOnlyWithTimesAndAReportAndDayOrAnAnimal()
        {
            // With no tasks, the list offers led_task_new to add one.
            _farm.State.LedTasks.Clear();
            OpenOnTheActiveFarm("Menu_WorkingList");
            Do("tap led_task_new");
            Do("type led_task_start_time 05:30");
            Do("type led_task_end_time 07:00");
            Do("row led_task_reports 1");
            // A report without a day is not enough to save.
            Assert.False(Phone.Find("btn_save").Enabled);
            Do("row led_task_days 1");
            Assert.True(Phone.Find("btn_save").Enabled);
            // A malformed end time such as "7" disables save again.
            Do("type led_task_end_time 7");
            Assert.False(Phone.Find("btn_save").Enabled);
            Do("type led_task_end_time 07:00");

            // The toggle switches the task to animals, which needs at least one animal picked.
            Do("tap toggle");
            Assert.False(Phone.Find("btn_save").Enabled);
            Do("row add_animals_grid 1");
            Assert.True(Phone.Find("btn_save").Enabled);
        }

        [Fact]
        public void LedsAreTurnedOnForTheAnimalsOfAReport()
        {
            _farm.State.LitAnimals = new List<string>();
            StartAndLogIn(ActiveFarmFixture.Ip);
            // Opens the first report's menu from its first list item.
            Do("row reports_list 1 list_view 1");
            WaitFor(() => Phone.Screen().Contains("\"Led_TurnLedOnTitle\""), "the report's LED menu");
            // The dump lists the open menu on a line that starts with "menu:", with items
            // separated by ", ". FindIndex counts from 0 and the menu command counts from 1, so
            // the third item is "menu 3".
            var menu = Phone.Screen().Split('\n').Single(l => l.StartsWith("menu:")).Split(", ").ToList();
            Assert.True(Phone.Execute($"menu {menu.FindIndex(i => i.EndsWith("\"Led_TurnLedOnTitle\"")) + 1}"));
            Phone.RunUntilIdle();

            Do("tap led_blink_fast");
            // The text does not show the raw value. 500 shows the two-hour key, with a trailing
            // space, while 3 and 47 show the ten- and fifty-minute keys.
            Do("type slider_duration 500");
            Assert.Equal("2Hours_Short ", Text("text_duration"));
            Do("type slider_duration 3");
            Assert.Equal("10Minutes_Short", Text("text_duration"));
            Do("type slider_duration 47");
            Assert.Equal("50Minutes_Short", Text("text_duration"));
            Do("tap btn_save");

            WaitFor(() => Phone.Screen().Contains("<ReportsView>"), "the report again");
            // Assert.Subset checks the second set against the first: cows 3, 4, 5 and 8 must all
            // be lit, while animal 1 must not be.
            Assert.Subset(_farm.State.LitAnimals.ToHashSet(), new HashSet<string> { "3", "4", "5", "8" });
            Assert.DoesNotContain("1", _farm.State.LitAnimals);
        }

        [Fact]
        public void LedOperationIsForcedOffForAViewOnlyUser()
        {
            // An external user is expected to lose the LED report. Finally restores the
            // FarmManager role for the shared fixture.
            _farm.State.User.FarmRole = "ExternalUser";
            try
            {
                StartAndLogIn(ActiveFarmFixture.Ip);
                Do("home");

                Assert.Null(MenuRow("Menu_LedReport"));
            }
            finally
            {
                _farm.State.User.FarmRole = "FarmManager";
            }
        }

        /// <summary>Logged in on the active farm, the side menu's item with that title.</summary>
        private void OpenOnTheActiveFarm(string menuTitle)
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu(menuTitle);
        }

        /// <summary>Settings, LED operation, switch it, save; then back on Settings, which shows the new state.</summary>
        private void ToggleLedOperation(string shown)
        {
            Do($"row list_view {MenuRow("Menu_Settings")}");
            WaitFor(() => Row("list_view", "MenuItemLedSetting") != null, "the LED settings item");
            // Opens the LED setting; the toolbar icon saves the switched toggle.
            Do($"row list_view {Row("list_view", "MenuItemLedSetting")}");
            Do("tap toggle");
            Do("tap right_icon_toolbar");
            // Waits for the settings list to show the new state's text.
            WaitFor(() => Row("list_view", shown) != null, "LED operation " + shown);
        }

        /// <summary>
        /// The side menu and the settings list both use the view list_view, so this row lookup
        /// serves either one.
        /// </summary>
        private int? MenuRow(string title) => Row("list_view", title);
    }
}
