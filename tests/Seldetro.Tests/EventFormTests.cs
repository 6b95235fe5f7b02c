/*
 * Tests event forms that carry their own rules, and a form whose required field is empty. Record
 * runs each test inside the fixture's Restoring: it logs in, opens the animal from the search,
 * picks the event and waits for the form's view before running the test's steps. Each test reads
 * the event count when its form is open. Saved then waits for the count to grow and returns the
 * newest event. The checks compare that event with the animal's changed state on the farm server.
 */
using System;
using System.Linq;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The event forms with rules of their own (abortion, tags) and a required field left empty.</summary>
    public sealed class EventFormTests : PhoneTest
    {
        private readonly FarmServerFixture _farm;

        public EventFormTests(FarmServerFixture farm)
        {
            _farm = farm;
        }

        /// <summary>
        /// Opens the animal's card from the search, the named action from its events tab, waits for the action's
        /// view and does the recording; the farm's events and animals are put back as they were afterwards.
        /// </summary>
        private void Record(string animal, string eventName, string view, Action record)
        {
            _farm.Restoring(() =>
            {
                StartAndLogIn();
                OpenFromSearch(animal);
                PickAction(eventName);
                // The screen dump names each shown view in angle brackets, for example
                // "<ReplaceTagActionView>".
                WaitFor(() => Phone.Screen().Contains($"<{view}>"), view);
                record();
            });
        }

        /// <summary>
        /// Takes the count as an argument because Record does not keep one. The newest event is
        /// taken as the one just saved.
        /// </summary>
        private Newtonsoft.Json.Linq.JObject Saved(int before)
        {
            WaitFor(() => _farm.State.Events.Count > before, "the event on the farm server");
            return _farm.State.Events.Last();
        }

        [Fact]
        public void AnAbortionInTheSameLactationKeepsTheLactationAndMovesTheCowToThePickedGroup()
        {
            Record("101", "EventType_Abortion_SameLactation", "AbortionSameLactationView", () =>
            {
                var before = _farm.State.Events.Count;
                Pick("abortionComboBox", 3);
                Do("tap btn_save");

                var abortion = Saved(before);
                var cow = _farm.State.AnimalById(1);
                // Tuple equality checks all four values at once. The saved type is
                // PregnancyTermination, the lactation number stays 2 and the cow becomes Open.
                Assert.Equal(("PregnancyTermination", 3, 2, "Open"), ((string)abortion["Type"], (int)abortion["DestinationGroup"], cow.LactationNumber, cow.Status));
                Assert.Equal(3, cow.GroupId);
            });
        }

        [Fact]
        public void ARemovedRfidTagIsTakenOffTheAnimal()
        {
            Record("103", "EventType_RemoveRfIdTag", "RemoveRfIdTagActionView", () =>
            {
                var before = _farm.State.Events.Count;
                // The tag must be on screen before removal, so the later null check shows the tag
                // was actually taken off.
                Assert.Contains("\"982000000000103\"", Phone.Screen());
                Do("tap btn_save");

                // Removing a tag is sent as a ReplaceTag event.
                Assert.Equal("ReplaceTag", (string)Saved(before)["Type"]);
                Assert.Null(_farm.State.AnimalById(3).RfidTag);
            });
        }

        [Fact]
        public void AReplacedTagIsTakenFromTheFieldOfThePickedTagType()
        {
            Record("104", "EventType_ReplaceTag", "ReplaceTagActionView", () =>
            {
                var before = _farm.State.Events.Count;
                // The second tag type is expected to be RfId, so the typed number must go to
                // RfidTag.
                Pick("replaceTag_tagType_combo", 2);
                Do("type tag_number_autocomplete 982000000000999");
                Do("tap btn_save");

                Assert.Equal("RfId", (string)Saved(before)["Tag"]["TagType"]);
                var cow = _farm.State.AnimalById(4);
                // RenrevelTag keeps its "5104", showing that only the picked type's field changes.
                Assert.Equal(("982000000000999", "5104"), (cow.RfidTag, cow.RenrevelTag));
            });
        }

        [Fact]
        public void AnEmptyTagNumberKeepsSaveDisabledAndNothingIsSent()
        {
            Record("202", "EventType_AssignRfIdTag", "AssignRfIdTagActionView", () =>
            {
                var before = _farm.State.Events.Count;
                // With the field empty, save is disabled and the tap reports false.
                Assert.False(Phone.Execute("tap btn_save"));
                // The app is run until idle before the count is compared, so a late send would
                // still be caught.
                Phone.RunUntilIdle();
                Assert.Equal(before, _farm.State.Events.Count);

                Do("type assignTagAutoComplete 982000000000202");
                Do("tap btn_save");
                // Called only to wait for the event; the result is not used.
                Saved(before);
                Assert.Equal("982000000000202", _farm.State.AnimalById(8).RfidTag);
            });
        }
    }
}
