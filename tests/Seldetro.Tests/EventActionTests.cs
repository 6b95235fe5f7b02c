/*
 * Records events on cows through the phone driver and checks what the fake farm server received.
 * Each test opens an animal's card from the animal list and picks an action from the card's events
 * tab. OnSharedFarm takes the server's event count before running the test inside the fixture's
 * Restoring. Added then waits for that count to grow and returns the newest event, so it only
 * works inside OnSharedFarm. The checks read JSON fields of that event, or the animal's state on
 * the server, and some also wait for the events tab to show the new row.
 */
using System;
using System.Linq;
using Android.App;
using Android.Views;
using Seldetro.Droid.Views;
using Newtonsoft.Json.Linq;
using Seldetro.Droid.Views.Frags.EventActions;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>Events recorded on a cow from its card's events tab, each action screen saving to the farm server.</summary>
    public sealed class EventActionTests : PhoneTest
    {
        private readonly FarmServerFixture _farm;
        /// <summary>
        /// Set only by OnSharedFarm. Added waits until the server holds more events than this
        /// count.
        /// </summary>
        private int _eventsBefore;

        public EventActionTests(FarmServerFixture farm)
        {
            _farm = farm;
        }

        /// <summary>
        /// The newest fragment of the current activity, or null when that activity is not a
        /// MainView or holds no fragments. Tests poll it with `is` to learn which action screen is
        /// showing.
        /// </summary>
        private static object ContentFragment => (ActivityHost.Current as MainView)?.SupportFragmentManager.Fragments.LastOrDefault();

        private ViewGroup Events => Phone.Find("cows_event_list") as ViewGroup;

        /// <summary>Opens the card of the animal list's row that shows the animal and the action of that name from its events tab.</summary>
        private void OpenAction(string animal, string eventName)
        {
            StartAndLogIn();
            OpenMenu("Menu_AnimalList");
            // Waiting first means the Row lookup on the next line finds the row and yields its
            // number.
            WaitFor(() => Row("report_list_container", animal) != null, animal);
            Do($"row report_list_container {Row("report_list_container", animal)}");
            // The screen dump names views in angle brackets, so this waits until the card
            // presenter is on screen before the events tab is used.
            WaitFor(() => Phone.Screen().Contains("<CardsPresenterView>"), "the card");
            PickAction(eventName);
        }

        /// <summary>Runs the test, then puts the shared farm's events and animals back as they were.</summary>
        private void OnSharedFarm(Action test)
        {
            // The count is read before Restoring runs the test, so any event past this index was
            // added by the test.
            _eventsBefore = _farm.State.Events.Count;
            _farm.Restoring(test);
        }

        /// <summary>What the app sent for the one event the test added.</summary>
        private JObject Added()
        {
            // Saving is asynchronous, so this polls the server. The newest event is taken as the
            // one the test added.
            WaitFor(() => _farm.State.Events.Count > _eventsBefore, "the event on the farm server");
            return _farm.State.Events.Last();
        }

        [Fact]
        public void AHeatPickedFromTheEventsTabIsSavedAndShownInTheTab()
        {
            OnSharedFarm(() =>
            {
                OpenAction("101", "EventType_Heat");
                WaitFor(() => ContentFragment is HeatActionView, "the heat screen");

                Do("tap btn_save");
                WaitFor(() => Row("cows_event_list", "EventType_Heat") != null, "the heat in the events tab");
                // The events tab shows the text key, because texts show their keys, while the
                // server receives the plain type name "Heat".
                Assert.Equal("Heat", (string)Added()["Type"]);
            });
        }
    
        [Fact]
        public void ABreedingIsSavedWithASireAddedFromItsSireMenu()
        {
            OnSharedFarm(() =>
            {
                // Restoring puts back only events and animals, so the sire this test adds is
                // removed in finally to keep the shared farm as it was.
                try
                {
                    OpenAction("103", "EventType_Breeding");
                    WaitFor(() => ContentFragment is BreedingActionView, "the breeding screen");

                    // The menu's first item adds a bull, which the screen offers at once.
                    Do("tap open_sire_btn");
                    Do("row sire_menu 1");
                    Do("type new_sire_number AN-78");
                    Do("type new_sire_name Angus");
                    Do("tap right_icon_toolbar");
                    // The new bull appears as "name - number", here "Angus - AN-78", once the
                    // screen is back from the sire form.
                    WaitFor(() => ContentFragment is BreedingActionView && Phone.Screen().Contains("\"Angus - AN-78\""), "the new sire offered");
                    Do("type breeding_event_search Angus");
                    // Execute returns whether the command went through, so the test fails here if
                    // the search offered no first row to pick.
                    Assert.True(Phone.Execute("row breeding_event_search 1"));
                    Do("tap btn_save");
                    var breeding = Added();
                    // The sire number is read with `?.`, so a breeding saved without a sire fails
                    // the comparison instead of throwing.
                    Assert.Equal(new[] { "Breeding", "AN-78" }, new[] { (string)breeding["Type"], (string)breeding["Sire"]?["Number"] });
                }
                finally
                {
                    _farm.State.Sires.RemoveAll(s => s.Number == "AN-78");
                }
            });
        }

        [Fact]
        public void ACalvingIsSavedWithItsNewborn()
        {
            OnSharedFarm(() =>
            {
                OpenAction("101", "EventType_Calving");
                WaitFor(() => ContentFragment is CalvingActionView, "the calving screen");
                Do("tap add_new_born_btn");
                WaitFor(() => ContentFragment is NewBornActionView, "the newborn screen");

                // A live female needs her number before she can be kept.
                Assert.False(Phone.Find("newborn_save").Enabled);
                Do("type animal_id 301");
                Do("tap newborn_save");
                // Both conditions are needed: the app must be back on the calving screen, and the
                // newborn list must show 301.
                WaitFor(() => ContentFragment is CalvingActionView && Row("calving_newBorn_layout", "301") != null, "the newborn on the calving screen");
                Do("tap btn_save");

                // Single throws unless the calving carries exactly one newborn.
                var newborn = Added()["Newborns"].Single();
                // Only the number was typed, so sex, condition and destination group are the
                // values the newborn screen starts with.
                Assert.Equal(new[] { "Calving", "301", "Female", "Alive", "9" },
                    new[] { (string)_farm.State.Events.Last()["Type"], (string)newborn["AnimalName"], (string)newborn["Sex"], (string)newborn["Condition"], (string)newborn["DestinationGroup"] });

                // The events tab's calving row shows its one newborn.
                WaitFor(() => Row("cows_event_list", "301") != null, "the newborn in the calving's row");
                // Taps the row's expandButton so the newborn lines appear in the screen dump.
                Do($"row cows_event_list {Row("cows_event_list", "301")} expandButton");
                // Exactly one dump line must show the calf as checked, "F", "301", "Alive", so a
                // duplicate row would fail.
                Assert.Single(Phone.Screen().Split('\n'), line => line.Contains("checked \"F\" \"301\" \"Alive\""));

                // The live calf with her number joins the herd: the animal list under the card shows her.
                Do("home");
                WaitFor(() => Row("report_list_container", "301") != null, "the calf in the animal list");
            });
        }

        [Fact]
        public void ADoNotBreedEndsOnThePickedDateAMinuteAfterItsStartTime()
        {
            OnSharedFarm(() =>
            {
                OpenAction("103", "EventType_DoNotBreed");
                WaitFor(() => ContentFragment is DoNotBreedActionView, "the do-not-breed screen");
                var end = DateTime.Today.AddDays(30);
                // The picker refuses a date before today, and Execute reports that refusal as
                // false.
                Assert.False(Phone.Execute($"type donNotBreed_end_date_picker {DateTime.Today.AddDays(-1):yyyy-MM-dd}"));
                Do($"type donNotBreed_end_date_picker {end:yyyy-MM-dd}");
                // The start picker's time of day is added to today. `.Value` throws if the picker
                // holds no time.
                var start = DateTime.Today.Add(((Seldetro.Droid.CustomControls.DateTime.CustomDateTimePickerControl)Phone.Find("donNotBreed_start_date_picker")).SelectedTime.Value);
                Do("tap btn_save");

                // The app writes its wall-clock time as seconds since the epoch, without seconds.
                var expected = (long)(end.Add(start.TimeOfDay).AddMinutes(1) - DateTime.UnixEpoch).TotalSeconds / 60 * 60;
                Assert.Equal(expected, (long)Added()["ExpirationDate"]);
            });
        }

        [Fact]
        public void ACullIsSavedWithThePickedReasonAndShownInTheTab()
        {
            OnSharedFarm(() =>
            {
                OpenAction("106", "EventType_Culling");
                WaitFor(() => ContentFragment is CullingActionView, "the cull screen");

                // The test expects the combo's third entry to be the reason with Id "2" and value
                // "Infertility".
                Pick("culling_reason_combo", 3);
                Do("tap btn_save");
                var reason = Added()["ReasonId"];
                // The reason arrives nested: ReasonId holds an Id and a Value object, and the text
                // is inside that object's own Value.
                Assert.Equal(new[] { "2", "Infertility" }, new[] { (string)reason["Id"], (string)reason["Value"]?["Value"] });
                WaitFor(() => Row("cows_event_list", "Infertility") != null, "the dry cow's culling with its reason in the events tab");
            });
        }

        [Fact]
        public void AChangeOfGroupNeedsAGroupPickedAndMovesTheAnimal()
        {
            OnSharedFarm(() =>
            {
                OpenAction("103", "EventType_ChangeGroup");
                WaitFor(() => ContentFragment is ChangeGroupActionView, "the change-group screen");

                // Save stays disabled until a group is picked.
                Assert.False(Phone.Find("btn_save").Enabled);
                Pick("change_group_comobox", 3);
                Do("tap btn_save");
                // Animal 103 is id 3 on the server. The third entry of the group combo is expected
                // to move it to group 2.
                WaitFor(() => _farm.State.AnimalById(3).GroupId == 2, "103 in Milking 2 on the farm server");
            });
        }

        [Fact]
        public void ADryOffMovesTheCowToThePickedGroupAndDriesHer()
        {
            OnSharedFarm(() =>
            {
                OpenAction("104", "EventType_DryOff");
                WaitFor(() => ContentFragment is DryOffActionView, "the dry-off screen");

                Pick("dryOff_comobox", 3);
                Do("tap btn_save");
                // The property pattern needs both the Dry status and group 3. A missing animal
                // fails the match instead of throwing.
                WaitFor(() => _farm.State.AnimalById(4) is { Status: "Dry", GroupId: 3 }, "104 dry in Dry Cows on the farm server");
            });
        }
    }
}
