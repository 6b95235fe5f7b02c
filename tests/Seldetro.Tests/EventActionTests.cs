using System.Linq;
using Android.App;
using Android.Views;
using Seldetro.Droid.Views;
using Seldetro.Droid.Views.Frags.EventActions;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>Events recorded on a cow from its card's events tab, each action screen saving to the farm server.</summary>
    public sealed class EventActionTests : PhoneTest
    {
        private readonly FarmServerFixture _farm;

        public EventActionTests(FarmServerFixture farm)
        {
            _farm = farm;
        }

        private static object ContentFragment => (ActivityHost.Current as MainView)?.SupportFragmentManager.Fragments.LastOrDefault();

        private ViewGroup Events => Phone.Find("cows_event_list") as ViewGroup;

        /// <summary>Opens the card of the animal list's row that shows the animal and the action of that name from its events tab.</summary>
        private void OpenAction(string animal, string eventName)
        {
            StartAndLogIn();
            OpenMenu("Menu_AnimalList");
            WaitFor(() => Row("report_list_container", animal) != null, animal);
            Do($"row report_list_container {Row("report_list_container", animal)}");
            WaitFor(() => Phone.Screen().Contains("<CardsPresenterView>"), "the card");
            Do("tap fab");
            WaitFor(() => Row("event_action_list", eventName) != null, eventName);
            Do($"row event_action_list {Row("event_action_list", eventName)}");
        }

        [Fact]
        public void AHeatPickedFromTheEventsTabIsSavedAndShownInTheTab()
        {
            var before = _farm.State.Events.ToList();
            try
            {
                OpenAction("101", "EventType_Heat");
                WaitFor(() => ContentFragment is HeatActionView, "the heat screen");

                Do("tap btn_save");
                WaitFor(() => Row("cows_event_list", "EventType_Heat") != null, "the heat in the events tab");
                Assert.Equal("Heat", (string)_farm.State.Events.Except(before).Single()["Type"]);
            }
            finally
            {
                _farm.State.Events.RemoveAll(e => !before.Contains(e));
            }
        }
    
        [Fact]
        public void ABreedingIsSavedWithThePickedSire()
        {
            var before = _farm.State.Events.ToList();
            try
            {
                OpenAction("103", "EventType_Breeding");
                WaitFor(() => ContentFragment is BreedingActionView, "the breeding screen");

                Do("type breeding_event_search Copper");
                Assert.True(Phone.Execute("row breeding_event_search 1"));
                Do("tap btn_save");
                WaitFor(() => _farm.State.Events.Count > before.Count, "the breeding on the farm server");
                var breeding = _farm.State.Events.Except(before).Single();
                Assert.Equal(new[] { "Breeding", "3" }, new[] { (string)breeding["Type"], (string)breeding["Sire"]?["Id"] });
            }
            finally
            {
                _farm.State.Events.RemoveAll(e => !before.Contains(e));
            }
        }
    }
}
