/*
 * Drives the animal, culled and group lists, search and quick sort through scripted phone
 * commands. It checks the outcome in three places: the dumped screen text, the shown fragment's
 * view model, and the farm data service. Rows are read from the "#n" markers the dump puts before
 * each row: Row(n) returns one row's texts and HasRow matches a row's start anywhere on screen.
 * Tests that change something checked by later tests put it back or work on new numbers.
 * SortFilterQueryTests needs no phone; it builds SortFilterModel directly and checks the strings
 * it produces.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using MvvmCross;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Droid.Views.Frags.AddEntity.AddCow;
using Seldetro.Droid.Views.Frags.AddEntity.AddGroup;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The animal, culled and group lists, search, adding a cow or a group, and quick sort, on the active farm.</summary>
    public sealed class ListsTests : PhoneTest
    {
        /// <summary>
        /// Its State.Animals is edited directly by the quick sort test to reset a cow's pen.
        /// </summary>
        private readonly ActiveFarmFixture _farm;

        public ListsTests(ActiveFarmFixture farm)
        {
            _farm = farm;
        }

        /// <summary>
        /// Gives 0, not a null error, when the search field is missing, isn't an
        /// AutoCompleteTextView or has no adapter yet.
        /// </summary>
        private int Suggestions => (Phone.Find("search_src_text") as AutoCompleteTextView)?.Adapter?.Count ?? 0;

        /// <summary>
        /// Null until the list container is on screen; the lifted comparison Rows?.ChildCount &gt;
        /// 0 is then false, so waits keep polling.
        /// </summary>
        private ViewGroup Rows => Phone.Find("report_list_container") as ViewGroup;

        /// <summary>The texts of row n of the shown list.</summary>
        private string Row(int n) => string.Join(" ", Phone.Screen().Split('\n')).Split($"#{n} \"")[1].Split('#')[0];

        /// <summary>Whether a shown row starts with these texts.</summary>
        private bool HasRow(string start) => Regex.IsMatch(Phone.Screen(), @"#\d+ " + Regex.Escape(start));

        /// <summary>The shown fragment of that class.</summary>
        private T Shown<T>() where T : Fragment => ((FragmentActivity)ActivityHost.Current).SupportFragmentManager.Fragments.OfType<T>().Single();

        /// <summary>Logs in to the active farm (shared by the tests, so counts may have grown) and opens the side menu's item with that title, a list.</summary>
        private void OpenList(string title)
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu(title);
            // The list fills after the menu item opens, so callers can read Row(1) only after this
            // wait.
            WaitFor(() => Rows?.ChildCount > 0, "the list's rows");
        }

        [Fact]
        public void AnimalListShowsTheFarmsAnimalsKeepsASavedSortAndFiltersByTheChosenCondition()
        {
            // Row(1) begins with the first cell and its closing quote, so "101\"" matches the cell
            // 101 and not 1010.
            OpenList("Menu_AnimalList");
            Assert.StartsWith("101\"", Row(1));

            Do("tap filter_icon");
            Do("tap sort_button");
            // Sort row 5 is chosen, descending, and save_setup_btn keeps it; the list then shows
            // 104 first.
            Do("row list_view 5");
            Do("tap descending_btn");
            Do("tap save_setup_btn");
            WaitFor(() => Rows != null && Row(1).StartsWith("104\""), "the list sorted by lactation, highest first");

            // Going to the Dashboard and back builds a new list, so 104 still first shows the sort
            // was saved and not only applied.
            OpenMenu("Menu_Dashboard");
            OpenMenu("Menu_AnimalList");
            WaitFor(() => Rows?.ChildCount > 0 && Row(1).StartsWith("104\""), "the saved sort on a new list");

            Do("tap filter_icon");
            Do("tap filter");
            Do("row list_view 6");
            // Filter row 6 with condition 3 and a from value of 100 must leave exactly the two
            // rows 101 and 105.
            Pick("filter_condition_combo", 3);
            Do("type filter_from_value 100");
            Do("tap FilterDailog_btnApply");
            Do("tap apply_action_btn");
            WaitFor(() => Rows?.ChildCount == 2 && HasRow("\"101\"") && HasRow("\"105\""), "the cows over 100 days in milk");
        }

        [Fact]
        public void AddingACowRefusesATakenNumberAndPutsTheNewCowInTheList()
        {
            OpenList("Menu_AnimalList");

            Do("tap repLists_fba");
            Do("row action_list 1");
            // 101 is the list's first cow, so this number is already taken.
            Do("type add_cow_input_et_name 101");
            Run("row add_cow_input_acs_group 3");
            Do("type add_cow_input_et_lactation 2");
            Do("tap btn_next");
            // After btn_next the tag field is shown, and save is pressed from this step.
            Assert.NotNull(Phone.Find("add_cow_input_cacte_renrevel_tag_number"));
            Do("tap btn_save");
            WaitFor(() => Phone.Find("lbl_errorMessage") != null, "the taken-number error");
            // The view model holds exactly one error, the taken number, and the form stays open on
            // its name field.
            Assert.Equal(ErrorTypes.AnimalIdAlreadyInUse, Shown<AddCowView>().ViewModel.ErrorsList.Single().Key);
            Assert.NotNull(Phone.Find("add_cow_input_et_name"));

            // Only the name changes; the group and lactation from the first try are kept, as the
            // new row shows "Dry Cows" and "2".
            Do("type add_cow_input_et_name 301");
            Do("tap btn_save");
            WaitFor(() => HasRow("\"301\" \"Dry Cows\" \"LactationNumberCalculation\" \"2\""), "the new cow in the list");
        }

        [Fact]
        public void AddingAMaleFromTheActionsPutsHimInTheList()
        {
            OpenList("Menu_AnimalList");

            Do("tap repLists_fba");
            // Action 2 is the male form, saved straight from its first step.
            Do("row action_list 2");
            Do("type add_cow_input_et_name B-02");
            Run("row add_cow_input_acs_group 2");
            Do("tap btn_save");

            WaitFor(() => HasRow("\"B-02\" \"Milking 2\""), "the new male in the list");
        }

        [Fact]
        public void UnCullingBringsTheAnimalBackToTheAnimalList()
        {
            OpenList("Menu_AnimalList");
            // C-07 is culled, so it is absent from the animal list at first.
            Assert.False(HasRow("\"C-07\""));

            Do("tap repLists_fba");
            Do("row action_list 3");
            // Action 3 opens the culled list; swiping row 1 reveals its actions, and action 1
            // un-culls the cow, leaving the culled list empty.
            WaitFor(() => Phone.Screen().Contains("<CulledListView>") && HasRow("\"C-07\""), "the culled cow");
            Do("swipe report_list_container 1 left");
            Do("row report_list_container 1 reports_action_list 1");
            WaitFor(() => Rows?.ChildCount == 0, "the culled list emptied");

            Do("back");
            WaitFor(() => Phone.Screen().Contains("<AnimalListView>") && HasRow("\"C-07\" \"Dry Cows\""), "the cow back in the animal list");
        }

        [Fact]
        public void GroupListCreatesAGroupAfterTheServersNameValidationAndRemovesItWhileEmpty()
        {
            OpenList("Menu_GroupList");

            Do("tap repLists_fba");
            // Number 9 with a blank name is refused, and the view model's single error names the
            // empty name.
            Do("type add_group_input_et_num_of_group 9");
            Do("type add_group_input_et_group_name  ");
            Do("tap btn_save");
            WaitFor(() => Phone.Find("lbl_errorMessage") != null, "the empty-name error");
            Assert.Equal(ErrorTypes.GroupNameCannotBeEmpy, Shown<CreateGroupView>().ViewModel.ErrorsList.Single().Key);

            Do("type add_group_input_et_group_name Fresh cows");
            Do("tap btn_save");
            WaitFor(() => HasRow("\"Fresh cows\" \"9\""), "the new group in the list");

            Do("swipe report_list_container 1 left");
            // Row 1's actions offer no remove; the new, still empty group's actions offer it as
            // action 3.
            Assert.DoesNotContain("\"remove\"", Row(1));
            // The new group's position in the list isn't fixed, so its row number is looked up by
            // its text and taken with Value.
            var row = Row("report_list_container", "Fresh cows").Value;
            Do($"swipe report_list_container {row} left");
            Do($"row report_list_container {row} reports_action_list 3");
            WaitFor(() => !HasRow("\"Fresh cows\""), "the empty group removed");
        }

        [Fact]
        public void SearchFindsTheFarmsAnimalsAndAPickClosesIt()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);

            Run("tap action_search");
            Do("type search_src_text 10");
            // Typing 10 gives six suggestions, 106 among them, shown with its tag in brackets; zzz
            // gives none.
            Assert.Equal(6, Suggestions);
            Assert.Contains("\"106(GM-106)\"", Phone.Screen());

            Do("type search_src_text zzz");
            Assert.Equal(0, Suggestions);

            Do("type search_src_text 101");
            Run("row search_src_text 1");
            // Picking a suggestion closes the search, so its text field is gone.
            Assert.Null(Phone.Find("search_src_text"));
        }

        [Fact]
        public void QuickSortSendsThePickedAnimalToThePickedPen()
        {
            // Cow 102's sort pen is cleared before the run and again after it. The first reset
            // also covers an earlier run that failed before reaching the second reset. Other tests
            // then start with no pen set.
            var cow = _farm.State.Animals.Single(a => a.AnimalName == "102");
            cow.SortPenId = null;
            StartAndLogIn(ActiveFarmFixture.Ip);

            Run("tap action_quick_sort");
            // Save stays disabled until an animal and a pen are picked.
            Assert.False(Phone.Find("btn_save").Enabled);
            Do("type quicksort_animals_autoCompleteTextView 10");
            Run("row quicksort_animals_autoCompleteTextView 2");
            Run("row quicksort_select_yard 2");
            Do("tap btn_save");

            WaitFor(() => Phone.Find("btn_save") == null, "quick sort closed");
            // The sorting report is fetched through the registered IDataService, blocking on
            // Result, and must show 102 sent to the picked pen.
            var report = Mvx.IoCProvider.Resolve<IDataService>().GetSortingReport(0, 1000).Result.Data;
            Assert.Contains(report.Rows, r => r.AnimalIdCalculation == "102" && r.SortingPenCalculation == "Pen B (treatment)");
            cow.SortPenId = null;
        }
    }
}

namespace Seldetro.Tests
{
    using Seldetro.Core.Models.Filters;

    /// <summary>The sort and filter texts the lists send to the farm server and save there.</summary>
    public sealed class SortFilterQueryTests
    {
        [Fact]
        public void ADescendingSortIsSignedInTheQueryAndTheSavedSortAlwaysCarriesItsSign()
        {
            // Ascending sends the bare key and saves it with "+"; descending carries "-" in both.
            var model = new SortFilterModel { SortOptionSelected = new SortModel { Key = "DIMCalculation", IsAscending = true } };
            Assert.Equal(("DIMCalculation", "+DIMCalculation"), (model.SortText, model.SortTextForSaveModel));

            model.SortOptionSelected = new SortModel { Key = "DIMCalculation", IsAscending = false };
            Assert.Equal(("-DIMCalculation", "-DIMCalculation"), (model.SortText, model.SortTextForSaveModel));
        }

        [Fact]
        public void TheSelectedFiltersAreJoinedWithAnd()
        {
            var model = new SortFilterModel();
            // With no filters FilterText is empty, not null.
            Assert.Equal(string.Empty, model.FilterText);

            model.FilterOptions.Add(new FilterModel("GroupNameCalculation", "1,2", true));
            // A filter with only a key has no value and is left out; the other two are joined by "
            // And ", each as key In (values).
            model.FilterOptions.Add(new FilterModel { Key = "DIMCalculation" });
            model.FilterOptions.Add(new FilterModel("LactationNumberCalculation", "3", false));

            Assert.Equal("GroupNameCalculation In (1,2) And LactationNumberCalculation In (3)", model.FilterText);
        }
    }
}
