/*
 * Drives the cow card through the host's Phone against farm.json's farm server, and against the
 * active farm for one test. The card is opened from the animal list, a search pick and a report
 * row, and the tests cover its events, details and sire list. Tests that change the shared
 * FarmState either clone the record they touch and put it back in finally, or reset the field they
 * change, or run inside Restoring, so the collection's later tests see the seed. List rows are
 * read from the screen text, where each row line is marked "#n".
 */
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Android.Views;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The cow card: opened from the animal list, a report row and a search pick; its events, details and the sire list.</summary>
    public sealed class CowCardTests : PhoneTest
    {
        /// <summary>
        /// The collection's shared farm.json farm; tests look at its State to confirm what the app
        /// saved on the server.
        /// </summary>
        private readonly FarmServerFixture _farm;

        public CowCardTests(FarmServerFixture farm)
        {
            _farm = farm;
        }

        /// <summary>
        /// This is null until the card's event list is shown, which is why callers use ?. on it.
        /// </summary>
        private ViewGroup Events => Phone.Find("cows_event_list") as ViewGroup;

        /// <summary>The texts of row n of the shown list with that id.</summary>
        private string Row(string list, int n) =>
            Regex.Match(Phone.Screen(), $@"\[{list}\][^\n]*\n(?:[^\n]*\n)*?\s*#{n} ([^\n]*)").Groups[1].Value;

        /// <summary>Logs in (to farm.json's farm unless ip says otherwise) and opens the card of the animal list's n-th row.</summary>
        private void OpenCardFromAnimalList(int n, string ip = "127.0.0.1")
        {
            StartAndLogIn(ip);
            OpenMenu("Menu_AnimalList");
            Do($"row report_list_container {n}");
            // Waiting for at least one event means the card's data has loaded before a test reads
            // the title or the events.
            WaitFor(() => Phone.Screen().Contains("<CardsPresenterView>") && Events?.ChildCount > 0, "the card's events");
        }

        [Fact]
        public void TheCardOpensFromTheAnimalListAndPagesThroughItsAnimals()
        {
            OpenCardFromAnimalList(1);
            Assert.Equal("101", Text("title"));

            // The first animal has no previous one; left goes on down the list and right comes back.
            Do("swipe CardToolbar right");
            // Swiping right on the first animal changes nothing, so there is no wait and the title
            // is still 101.
            Assert.Equal("101", Text("title"));
            Do("swipe CardToolbar left");
            // Paging loads the next card asynchronously, so the title is waited for.
            WaitFor(() => Text("title") == "102", "the next animal");
            Do("swipe CardToolbar right");
            WaitFor(() => Text("title") == "101", "the previous animal");

            // farm.json's farm is suspended: the chart tab stops at the gate and the events stay.
            Do("tap tabItemGraph");
            WaitFor(() => Phone.Screen().Contains("AboutView_SuspendedTitle"), "the suspended message");
            Assert.Contains("page 1 of 3", Phone.Screen());
            Do("tap DialogError_ivClose");
        }

        [Fact]
        public void TheCardOpensFromASearchPickAndFromAReportRow()
        {
            // Unlike the other card tests, this one uses the active farm.
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenFromSearch("103");
            WaitFor(() => Phone.Screen().Contains("<CowCardView>") && Text("title") == "103", "the searched cow's card");
            Assert.Equal("AnimalCard_Events", Text("cow_card_header_title"));

            Do("back");
            // Opens the Dashboard's first report, whose first row is cow 105.
            Do("row reports_list 1 list_view 1");
            Do("row Reports_MvxRecyclerView 1");
            WaitFor(() => Phone.Screen().Contains("<CardsPresenterView>") && Text("title") == "105", "the report row's card");
        }

        [Fact]
        public void TheEventsTabShowsTheEventsNewestFirstTheTimelineAndTheEventsToRecord()
        {
            OpenCardFromAnimalList(1);

            // Rows are numbered from 1 with the newest event first: the pregnancy test, then the
            // breeding, then the calving.
            Assert.Contains("EventType_PositivePregnancyTest", Row("cows_event_list", 1));
            Assert.Contains("EventType_Breeding", Row("cows_event_list", 2));
            Assert.Contains("EventType_Calving", Row("cows_event_list", 3));
            Assert.Contains("\"Enum_LactationStatuses_Pregnant\"", Phone.Screen());
            Assert.Contains("\"130 Days_Short\"", Row("cow_event_control", 4));

            // The delete and edit buttons are in a row's text only after its expand button is
            // tapped.
            Assert.DoesNotContain("[delete_evet_button]", Row("cows_event_list", 2));
            Do("row cows_event_list 2 expandButton");
            Assert.Contains("[delete_evet_button] [Edit_event_button]", Row("cows_event_list", 2));

            Do("tap fab");
            WaitFor(() => (Phone.Find("event_action_list") as ViewGroup)?.ChildCount > 0, "the events to record");
            // Pregnant, tagged and in no sorting pen, 101 is offered no breeding, no tag assignment and no unsort.
            var offered = Regex.Match(Phone.Screen(), @"\[event_action_list\][^\[]*").Value;
            Assert.Contains("\"EventType_Heat\"", offered);
            Assert.DoesNotContain("\"EventType_Breeding\"", offered);
            Assert.DoesNotContain("\"EventType_AssignRfIdTag\"", offered);
            Assert.DoesNotContain("\"EventType_Unsort\"", offered);
        }
    
        /// <summary>A command on a field or button shown inside a list's row, which Do can't wait for.</summary>
        private void InRow(string command)
        {
            // Asserts that the command ran, then runs the UI work to idle so its effect is done
            // before the next command.
            Assert.True(Phone.Execute(command));
            Phone.RunUntilIdle();
        }

        /// <summary>Opens the details of the open card (heifer 201's, farm.json's farm) and swipes open the editor of detail m of the first section.</summary>
        private void EditDetail(int m)
        {
            Do("tap tabItemDetails");
            WaitFor(() => (Phone.Find("swipeContainer") as ViewGroup)?.ChildCount > 0, "the details");
            // Swipes left on detail m inside row 1 of the details container, which opens that
            // detail's editor.
            Do($"swipe swipeContainer 1 details_Value_container {m} left");
        }

        [Fact]
        public void ADetailEditedOnTheCardIsKeptByTheFarmServer()
        {
            // This is the live record in the server's state, so WaitFor sees the saved value
            // there; the finally block puts back the seeded "GM-201" that later tests expect.
            var heifer = _farm.State.Animals.Single(a => a.AnimalName == "201");
            try
            {
                // Row 7 of the animal list is heifer 201, and detail 5 is her ORN.
                OpenCardFromAnimalList(7);
                EditDetail(5);
                InRow("type details_edit_txt GM-201X");
                InRow("tap btn_save_details");

                // Waits until both the server record and the shown row have the new value.
                WaitFor(() => heifer.Orn == "GM-201X" && Row("swipeContainer", 1).EndsWith("\"DetailsView_Orn\" \"GM-201X\""), "the saved detail");
            }
            finally
            {
                heifer.Orn = "GM-201";
            }
        }

        [Fact]
        public void AnEmptyAnimalNameIsRefusedAndCancelKeepsTheDetail()
        {
            OpenCardFromAnimalList(7);
            // Details that no longer load (the heifer gone from the farm server) are disabled, also when their page is made again.
            _farm.Restoring(() =>
            {
                _farm.State.Animals.RemoveAll(a => a.AnimalName == "201");
                Do("tap tabItemDetails");
                WaitFor(() => Phone.Screen().Contains("[swipeContainer] SwipeLinearLayout 0 rows disabled"), "the details disabled");
                Do("tap tabItemEvents");
                Do("tap tabItemDetails");
                // The tab taps already ran to idle, so the recreated page can be checked at once.
                Assert.False(Phone.Find("swipeContainer").Enabled);
                // Going back to the events tab lets EditDetail's tap load the details page again.
                Do("tap tabItemEvents");
            });
            EditDetail(1);
            // The trailing space types an empty value into detail 1, the animal name.
            InRow("type details_edit_txt ");
            InRow("tap btn_save_details");
            WaitFor(() => Text("DialogError_tvTitle") == "DetailsView_AnimalName", "the refusal");
            // The heifer can still be found under the name "201", so the empty name was not saved.
            Assert.NotNull(_farm.State.Animals.SingleOrDefault(a => a.AnimalName == "201"));

            Do("tap DialogError_ivClose");
            Do($"swipe swipeContainer 1 details_Value_container 5 left");
            InRow("type details_edit_txt GM-999");
            // The close button cancels the edit, so both the row and the server keep "GM-201".
            InRow("tap btn_action_close_layout");
            Assert.EndsWith("\"DetailsView_Orn\" \"GM-201\"", Row("swipeContainer", 1));
            Assert.Equal("GM-201", _farm.State.Animals.Single(a => a.AnimalName == "201").Orn);
        }

        [Fact]
        public void AnActiveDoNotBreedIsStoppedThenDeletedFromItsRow()
        {
            var cow = _farm.State.Animals.Single(a => a.AnimalName == "105");
            var dnb = _farm.State.EventsOf(cow.Id).Single(e => (string)e["Type"] == "DoNotBreed");
            // A clone is taken before the test because the test stops and then deletes this same
            // JObject.
            var seeded = (JObject)dnb.DeepClone();
            try
            {
                OpenCardFromAnimalList(5);
                Do("row cows_event_list 1 expandButton");
                Do("row cows_event_list 1 Stop_evet_button");
                // Stopping the event clears the cow's Dnb flag on the server and takes the stop
                // button off the row.
                WaitFor(() => !cow.Dnb && !Row("cows_event_list", 1).Contains("Stop_evet_button"), "the stopped event");

                Do("row cows_event_list 1 expandButton");
                Do("row cows_event_list 1 delete_evet_button");
                Do("tap YesNoDialog_BtnYes");
                WaitFor(() => Events.ChildCount == 0, "the event deleted");
                Assert.Empty(_farm.State.EventsOf(cow.Id));
            }
            finally
            {
                // Removes the live event if it is still there, then puts back the seeded copy and
                // the flag.
                _farm.State.Events.Remove(dnb);
                _farm.State.Events.Add(seeded);
                cow.Dnb = true;
            }
        }

        [Fact]
        public void AnInseminationEditedFromItsRowKeepsThePickedSireOnTheFarmServer()
        {
            // The server edits this event object in place, so the wait below reads the new sire
            // from it; the finally block puts the clone back at the same index.
            var insemination = _farm.State.Events.Single(e => (int)e["EventId"] == 5);
            var seeded = (JObject)insemination.DeepClone();
            try
            {
                OpenCardFromAnimalList(2);
                Do("row cows_event_list 1 expandButton");
                Do("row cows_event_list 1 Edit_event_button");
                WaitFor(() => Phone.Screen().Contains("<BreedingActionView>"), "the breeding screen");

                Do("type breeding_event_search Copper");
                // This runs without Do's wait and must succeed at once.
                Assert.True(Phone.Execute("row breeding_event_search 1"));
                Do("tap btn_save");
                WaitFor(() => (string)insemination["Sire"]?["Id"] == "3", "the edited sire on the farm server");
                // Editing changes the sire but keeps the event's type.
                Assert.Equal("Insemination", (string)insemination["Type"]);
            }
            finally
            {
                _farm.State.Events[_farm.State.Events.IndexOf(insemination)] = seeded;
            }
        }

        private ViewGroup Sires => Phone.Find("manageSires") as ViewGroup;

        /// <summary>The sire list, reached from a group's AddBull row action (farm.json's farm): a bull row's menu, its second item.</summary>
        private void OpenSireList()
        {
            // Uses farm.json's farm; on the group's row, action 2 is AddBull, and item 2 of the
            // bull row's menu opens the sire list.
            StartAndLogIn();
            OpenMenu("Menu_GroupList");
            Do("swipe report_list_container 1 left");
            Do("row report_list_container 1 reports_action_list 2");
            Do("tap add_bull_btn");
            Do("row bulls_list_view 1 open_sire_btn");
            Do("row bulls_list_view 1 sire_menu 2");
            // Waits until the list shows one row for each sire the server holds.
            WaitFor(() => Sires?.ChildCount == _farm.State.Sires.Count, "the sire list");
        }

        [Fact]
        public void ASireIsAddedEditedAndDeletedOnTheFarmServer()
        {
            OpenSireList();

            Do("tap union_fab");
            Do("type new_sire_number AN-77");
            Do("type new_sire_name Angus");
            Do("tap right_icon_toolbar");
            // The new sire becomes row 4, after the three seeded ones, and its row shows the name
            // and then the number.
            WaitFor(() => Sires?.ChildCount == 4 && Row("manageSires", 4) == "\"Angus\" \"AN-77\"", "the new sire");

            // Action 2 of a swiped sire row edits it and action 1 deletes it, so the test ends
            // with the seeded list and needs no cleanup.
            Do("swipe manageSires 4 left");
            Do("row manageSires 4 reports_action_list 2");
            Do("type new_sire_name Angus II");
            Do("tap right_icon_toolbar");
            WaitFor(() => Sires != null && Row("manageSires", 4) == "\"Angus II\" \"AN-77\"", "the edited sire");
            Assert.Contains(_farm.State.Sires, x => x.Name == "Angus II" && x.Number == "AN-77");

            Do("swipe manageSires 4 left");
            Do("row manageSires 4 reports_action_list 1");
            WaitFor(() => Sires?.ChildCount == 3, "the sire deleted");
            Assert.DoesNotContain(_farm.State.Sires, x => x.Number == "AN-77");
        }

        [Fact]
        public void ASireAssignedToAGroupIsNotDeleted()
        {
            OpenSireList();
            // Precondition: sire 2 is assigned to one of the farm's groups, so deleting it must be
            // refused.
            Assert.Contains(_farm.State.Groups, g => g.BullIds.Contains(2));

            Do("swipe manageSires 2 left");
            Do("row manageSires 2 reports_action_list 1");

            WaitFor(() => Text("DialogError_tvTitle") == "BullError_DeleteBullFailed", "the refusal");
            Assert.Contains(_farm.State.Sires, x => x.Id == 2);
            // The refused sire's row is still shown with its seeded name.
            Assert.StartsWith("\"Farm bull B-01\"", Row("manageSires", 2));
            Do("tap DialogError_ivClose");
        }
    }
}
