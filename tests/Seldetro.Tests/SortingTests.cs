/*
 * Exercises the sorting gate on the seeded active farm through the phone UI: creating, editing and
 * deleting scheduler tasks, reading the sorting report, sorting one animal from a report row,
 * checking when Save is allowed, and paging weeks. Rows flattens each list row into its texts
 * joined by |, so tests match rows as strings and read a shift's task count from the last field.
 * SortingRuleTests checks the same rules directly against SchedulerHelper and the task validator,
 * with no UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Platforms.Android.Binding.Views;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.Models.SortingGate.Wrappers;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Validators;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The sorting gate's jobs on the seeded active farm: the scheduler and its tasks, the sorting report, sorting one animal.</summary>
    public sealed class SortingTests : PhoneTest
    {
        /// <summary>The texts of each row of the shown list.</summary>
        private List<string> Rows(string list) =>
            Enumerable.Range(0, (Phone.Find(list) as ViewGroup)?.ChildCount ?? 0)
                .Select(i => string.Join("|", Texts(((ViewGroup)Phone.Find(list)).GetChildAt(i)))).ToList();

        /// <summary>
        /// Walks the view tree depth first: a TextView, and so also an edit box or button, yields
        /// its text, a ViewGroup yields its children's texts in order, and any other view yields
        /// nothing. Joined, a row becomes for example Pen B (treatment)|QuickSort (1)|101.
        /// </summary>
        private static IEnumerable<string> Texts(View view) => view is TextView text ? new[] { text.Text }
            : view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Texts(group.GetChildAt(i))) : Enumerable.Empty<string>();

        /// <summary>Picks item n (from 1) of the spinner or the suggestions once they have it.</summary>
        private void Pick(string id, int n)
        {
            // Polls until the spinner's or autocomplete's items hold at least n entries; a missing
            // or other view gives null, so the wait goes on until it times out instead of picking
            // a row that is not there yet.
            WaitFor(() => (Phone.Find(id) switch
            {
                MvxAppCompatSpinner spinner => spinner.ItemsSource,
                MvxAutoCompleteTextView suggestions => suggestions.ItemsSource,
                _ => null
            })?.Cast<object>().Count() >= n, $"[{id}] item {n}");
            // RunUntilIdle lets the bound changes from the pick settle before the next step.
            Assert.True(Phone.Execute($"row {id} {n}"));
            Phone.RunUntilIdle();
        }

        /// <summary>The scheduler's row (from 1) of today's current shift.</summary>
        private int CurrentShiftRow()
        {
            // The scheduler shows 14 shift rows for the week, and reading before all of them are
            // there would give a wrong index.
            WaitFor(() => Rows("weekView").Count == 14, "the week's shifts");
            var shifts = ((MvxListView)Phone.Find("weekView")).ItemsSource.Cast<SchedulerShiftWrapper>().ToList();
            // The result is 1-based; when the shown week has no current shift, FindIndex gives -1,
            // so the result is 0.
            return shifts.FindIndex(s => s.TimeType == ShiftTimeType.Current) + 1;
        }

        /// <summary>The task count the scheduler's row shows (other tests of the collection share the farm).</summary>
        private int Tasks(int row) => int.Parse(Rows("weekView")[row - 1].Split('|').Last());

        /// <summary>
        /// The row's text must end with |count, which matches the whole count field; a missing row
        /// gives null and keeps the wait going.
        /// </summary>
        private void WaitForTasks(int row, int count) =>
            WaitFor(() => Rows("weekView").ElementAtOrDefault(row - 1)?.EndsWith("|" + count) == true, $"{count} task(s) on the shift");

        [Fact]
        public void SchedulerCreatesEditsAndDeletesATaskOnTheCurrentShift()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_SortingScheduler");
            // The test works on today's current shift, and its count is the baseline because the
            // shared farm may already hold tasks there.
            var row = CurrentShiftRow();
            var tasks = Tasks(row);

            Do($"row weekView {row}");
            Do("tap new_sorting_task_title");
            // Type 2 takes an animal; typing 10 brings up suggestions, and the first one is
            // picked.
            Pick("sortingtask_type_combo", 2);
            Do("type sorting_animal_autocomplete 10");
            Pick("sorting_animal_autocomplete", 1);
            Do("type sorting_comment Lame check");
            Do("tap right_icon_toolbar");
            // Saving adds one task to the shift.
            WaitForTasks(row, tasks + 1);

            Do($"row weekView {row}");
            WaitFor(() => Rows("list_view").Any(r => r.StartsWith("Lame check")), "the task in the shift dialog");
            // The task is found by its comment because its position in the shift dialog depends on
            // other tasks.
            Do($"row list_view {Rows("list_view").FindIndex(r => r.StartsWith("Lame check")) + 1}");
            WaitFor(() => Phone.Find("sorting_comment") is EditText edit && edit.Text == "Lame check", "the task's editor");
            Do("type sorting_comment Lame recheck");
            Do("tap right_icon_toolbar");
            // Editing changes the comment but not the count.
            WaitForTasks(row, tasks + 1);

            Do($"row weekView {row}");
            WaitFor(() => Rows("list_view").Any(r => r.StartsWith("Lame recheck")), "the edited task");
            Do($"row list_view {Rows("list_view").FindIndex(r => r.StartsWith("Lame recheck")) + 1}");
            Do("tap delete_task_btn");
            // Deleting brings the count back to the baseline.
            WaitForTasks(row, tasks);
        }

        [Fact]
        public void SortingReportShowsThePensAnimalsByReasonGroupOrAnimalAndTheChosenShift()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_SortingReport");
            // The report opens grouped by reason, where the quick-sorted cow sits under QuickSort
            // in Pen B.
            WaitFor(() => Rows("sorting_report_list").Contains("Pen B (treatment)|QuickSort (1)|101"), "the quick-sorted cow by reason");

            // Tapping the row's animal cell opens the animal dialog.
            Do($"row sorting_report_list {Rows("sorting_report_list").IndexOf("Pen B (treatment)|QuickSort (1)|101") + 1} sorting_report_animal");
            WaitFor(() => Phone.Screen().Contains("dialog AnimalDialog") && Phone.Screen().Contains("\"101\""), "the animal's dialog");
            Do("tap header_cancel_image");
            // The second view-by row groups by the animal's group, which is Milking 1 here.
            Do("tap sort_button");
            Do("row sorting_view_by_list 2");
            WaitFor(() => Rows("sorting_report_list").Contains("Pen B (treatment)|Milking 1 (1)|101"), "the cow by group");
            // Refreshing opens the shift list, its second row picks another shift, and view-by row
            // 1 goes back to grouping by reason.
            Do("tap scc_refreshview");
            Do("row sorting_shifts_list 2");
            Do("tap sort_button");
            Do("row sorting_view_by_list 1");
            // A past shift shows the tasks scheduled on it (farm.json's claw trim on the morning shift), not the current quick sort.
            WaitFor(() => Text("selected_shift_text")?.StartsWith("SortingShift") == true && !Rows("sorting_report_list").Any(r => r.Contains("QuickSort"))
                && Rows("sorting_report_list").Contains("Pen A|Claw trim (1)|103") == Text("selected_shift_text").Contains("Morning"), "a past shift's report");
        }

        [Fact]
        public void SortingOneAnimalFromAReportRowCreatesAOneOffTask()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            // Opens the first report, swipes its first row left to show the row's actions, and
            // takes the third action, which opens the sort form for that animal.
            Do("row reports_list 1 list_view 1");
            WaitFor(() => (Phone.Find("Reports_MvxRecyclerView") as ViewGroup)?.ChildCount > 0, "the report's rows");
            Do("swipe Reports_MvxRecyclerView 1 left");
            Do("row Reports_MvxRecyclerView 1 reports_action_list 3");
            // Save stays disabled until a valid date and shift are chosen.
            WaitForSave(false);

            // Typing yesterday's date must fail.
            Assert.False(Phone.Execute("type sortingtask_date_picker " + DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-dd")));
            Do("type sortingtask_date_picker " + DateTime.UtcNow.ToString("yyyy-MM-dd"));
            // Picking the second shift completes the form.
            Pick("sortingtask_shift_combo", 2);
            WaitForSave(true);
            Do("tap right_icon_toolbar");
            // Saving closes the sort form and returns to the report.
            WaitFor(() => !Phone.Screen().Contains("<SortAnimalActionView>") && Phone.Screen().Contains("<ReportsView>"), "the report again");
            Do("back");
            WaitForDashboard();

            OpenMenu("Menu_SortingScheduler");
            Do($"row weekView {CurrentShiftRow()}");
            // The one-off task must be listed on today's current shift, in a row that ends with
            // the animal's number.
            WaitFor(() => Rows("list_view").Any(r => r.EndsWith("|105")), "the one-off task of cow 105");
        }

        /// <summary>
        /// Save is the toolbar's right icon, and its Enabled state is polled because validation
        /// updates it after each change.
        /// </summary>
        private void WaitForSave(bool enabled) =>
            WaitFor(() => Phone.Find("right_icon_toolbar")?.Enabled == enabled, enabled ? "Save enabled" : "Save disabled");

        [Fact]
        public void ATaskIsSavedOnlyWithGroupsAndADaysRepeatOnlyWithItsDaysAndShifts()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_SortingScheduler");
            var row = CurrentShiftRow();
            // Rows are taken in pairs with the morning on the odd row: (row + 1) % 2 is 1 only for
            // an even row, so row 6 gives 5 and row 5 stays 5.
            var morning = row - (row + 1) % 2;
            var tasks = Tasks(morning);
            Do($"row weekView {row}");
            Do("tap new_sorting_task_title");
            // Type 3 takes groups instead of animals, so Save stays off until a group is picked.
            Pick("sortingtask_type_combo", 3);
            WaitForSave(false);

            Do("type sorting_group_autocomplete M");
            Pick("sorting_group_autocomplete", 1);
            WaitForSave(true);
            // Turning on the repeat disables Save again until both the number of days and at least
            // one shift are set.
            Do("tap sorting_repeats_for_checkbox");
            WaitForSave(false);
            // Choosing the number of days alone is not enough.
            Pick("sorting_repeats_for_days_combo", 2);
            WaitForSave(false);
            // Ticking the grid's first shift completes the repeat.
            Do("row sorting_repeats_every_shifts_grid 1 repeats_every_shift_checkbox");
            WaitForSave(true);

            Do("tap right_icon_toolbar");
            // The repeated task is counted on the morning row.
            WaitForTasks(morning, tasks + 1);
        }

        [Fact]
        public void TheWeekMovesBackAndForth()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_SortingScheduler");
            // The week must be loaded before its first row is recorded.
            CurrentShiftRow();
            var first = Rows("weekView")[0];

            Do("tap next_week_btn");
            WaitFor(() => Rows("weekView")[0] != first, "the next week");
            Do("tap previous_week_btn");
            Do("tap previous_week_btn");
            // Two steps back from the next week land on the week before the current one, which has
            // no current shift, so CurrentShiftRow returns 0.
            WaitFor(() => Rows("weekView")[0] != first && CurrentShiftRow() == 0, "the week before");
        }
    }

    /// <summary>The rules the sorting jobs rest on.</summary>
    [Collection("Mvx")]
    public class SortingRuleTests
    {
        /// <summary>
        /// Three shifts in order with the evening one current; in the cases below, today's shifts
        /// before the current one are past and those after it are future.
        /// </summary>
        private static readonly List<SortingShiftModel> Shifts = new List<SortingShiftModel>
        {
            new SortingShiftModel { ShiftId = 1, Name = "Morning" },
            new SortingShiftModel { ShiftId = 2, Name = "Evening", IsCurrent = true },
            new SortingShiftModel { ShiftId = 3, Name = "Night" }
        };

        /// <summary>
        /// Relative to the fixed now, yesterday's night is past, today's morning is past, its
        /// evening is current and its night is future, and tomorrow's morning is future.
        /// </summary>
        [Theory]
        [InlineData(-1, 3, ShiftTimeType.Past)]
        [InlineData(0, 1, ShiftTimeType.Past)]
        [InlineData(0, 2, ShiftTimeType.Current)]
        [InlineData(0, 3, ShiftTimeType.Future)]
        [InlineData(1, 1, ShiftTimeType.Future)]
        public void AShiftIsPastCurrentOrFutureByDayAndTodayByTheCurrentShift(int days, int shiftId, ShiftTimeType expected)
        {
            // A Monday at 18:00, passed in so that the result does not depend on the clock.
            var now = new DateTime(2026, 12, 14, 18, 0, 0);

            Assert.Equal(expected, SchedulerHelper.GetShiftTimeType(now.AddDays(days), Shifts.First(s => s.ShiftId == shiftId), Shifts, now));
        }

        [Fact]
        public void TheWeekStartsOnSunday()
        {
            // With 1 as the second argument, a Monday yields the Sunday six days later, so weeks
            // run from Sunday.
            Assert.Equal(new DateTime(2026, 12, 20), SchedulerHelper.GetWeekStart(new DateTime(2026, 12, 14, 18, 0, 0), 1));
        }

        /// <summary>
        /// Builds a task that is valid as it stands, with one animal once on the current shift;
        /// each call makes a new instance, so cases never share lists.
        /// </summary>
        private static SortingTaskModel Task(Action<SortingTaskModel> change)
        {
            var task = new SortingTaskModel
            {
                Type = SchedulerTaskType.Animals,
                Date = new DateTime(2026, 12, 14),
                Animals = new List<string> { "101" },
                Schedule = new ScheduleModel { Type = ScheduleTypeModel.Single, ShiftId = 2 }
            };
            change(task);
            return task;
        }

        /// <summary>
        /// Each case edits the base task, and -1 is the placeholder shift, which counts as no
        /// shift. A repeat needs its length (RepeatsFor for a span of days, WeekDays for a weekly
        /// repeat) and a real shift.
        /// </summary>
        public static TheoryData<string, Action<SortingTaskModel>, bool> Tasks => new TheoryData<string, Action<SortingTaskModel>, bool>
        {
            { "once on a day and shift", t => { }, true },
            { "no animals or groups", t => t.Animals.Clear(), false },
            { "groups only", t => { t.Animals.Clear(); t.Groups = new List<int> { 1 }; }, true },
            { "a report task with its report", t => { t.Animals.Clear(); t.Type = SchedulerTaskType.Report; t.ReportId = 4; }, true },
            { "once with no shift", t => t.Schedule.ShiftId = -1, false },
            { "for some days, none chosen", t => { t.Schedule.Type = ScheduleTypeModel.RepeatAnimals; t.Schedule.ShiftIds = new List<int> { 1 }; }, false },
            { "for three days on a shift", t => { t.Schedule.Type = ScheduleTypeModel.RepeatAnimals; t.Schedule.RepeatsFor = RepeatsForOption.ThreeDays; t.Schedule.ShiftIds = new List<int> { 1 }; }, true },
            { "for three days on the placeholder shift", t => { t.Schedule.Type = ScheduleTypeModel.RepeatAnimals; t.Schedule.RepeatsFor = RepeatsForOption.ThreeDays; t.Schedule.ShiftIds = new List<int> { -1 }; }, false },
            { "every week with no week day", t => { t.Schedule.Type = ScheduleTypeModel.Repeat; t.Schedule.RepeatsEvery = RepeatsEveryOption.OneWeek; t.Schedule.ShiftIds = new List<int> { 1 }; }, false },
            { "every two weeks on Monday", t => { t.Schedule.Type = ScheduleTypeModel.Repeat; t.Schedule.RepeatsEvery = RepeatsEveryOption.TwoWeeks; t.Schedule.WeekDays = new List<int> { 2 }; t.Schedule.ShiftIds = new List<int> { 1 }; }, true }
        };

        [Theory]
        [MemberData(nameof(Tasks))]
        public void ATaskIsSavedOnlyWhenItNamesAnimalsAndItsScheduleIsComplete(string what, Action<SortingTaskModel> change, bool valid)
        {
            // The second argument is the task before editing. With its animals cleared it differs
            // from every case except the one that clears animals, which is invalid anyway, so the
            // outcome reflects the edited task itself.
            Assert.True(valid == new SortingTaskAnimalsValidator().IsValidate(Task(change), Task(t => t.Animals.Clear())), what);
        }

        [Fact]
        public void AnUnchangedTaskIsNotSavedAgain()
        {
            // Two identical tasks mean nothing changed, so the validator refuses even though the
            // task is valid in the cases above.
            Assert.False(new SortingTaskAnimalsValidator().IsValidate(Task(t => { }), Task(t => { })));
        }
    }
}
