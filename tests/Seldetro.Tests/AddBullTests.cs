/*
 * Drives the phone from the active farm's group list to the first group's AddBull screen. It picks
 * sire 3 on the first bull row and saves, then waits until bull 3 is in some group on the farm
 * server and the screen has closed.
 */
using System.Linq;
using Android.Views;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>A group row's AddBull action: the bulls of the group, saved to the farm server, on the active farm.</summary>
    public sealed class AddBullTests : PhoneTest
    {
        private readonly ActiveFarmFixture _farm;

        public AddBullTests(ActiveFarmFixture farm)
        {
            _farm = farm;
        }

        [Fact]
        public void AGroupRowsAddBullSavesTheChosenSireToTheGroup()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_GroupList");
            WaitFor(() => (Phone.Find("report_list_container") as ViewGroup)?.ChildCount > 0, "the group list");
            Do("swipe report_list_container 1 left");
            Do("row report_list_container 1 reports_action_list 2");
            // Both the screen name and a filled bull list are awaited, because the row command
            // below needs the row to exist.
            WaitFor(() => Phone.Screen().Contains("<AddBullView>") && (Phone.Find("bulls_list_view") as ViewGroup)?.ChildCount > 0, "the bull row");

            Do("row bulls_list_view 1 add_bull_item_sire 3");
            Do("tap btn_save");
            try
            {
                WaitFor(() => _farm.State.Groups.Any(g => g.BullIds.Contains(3)), "the sire saved to the group");
                WaitFor(() => !Phone.Screen().Contains("<AddBullView>"), "the screen closed");
            }
            finally
            {
                // Runs even when a wait fails, and takes bull 3 off every group, so later tests
                // see the same groups whichever group got it.
                _farm.State.Groups.ForEach(g => g.BullIds.Remove(3));
            }
        }
    }
}
