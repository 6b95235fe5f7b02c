/*
 * Drives the app on a phone through PhoneTest's helpers against farm server fixtures, with the
 * static PairedWand acting as the phone's paired wand, whose beeps, display text, read mode, name
 * and firmware the tests set and check. Each test starts from a reset wand, and tests that change
 * shared state restore it in a finally block: the animal's RFID tag on the farm server, or the
 * wand's name and firmware.
 */
using System.Linq;
using Android.Bluetooth;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The wand (the host's paired wand stand-in) and the wand's working lists.</summary>
    public sealed class WandTests : PhoneTest
    {
        /// <summary>
        /// Shared farm server whose State is read after wand actions and restored where a test
        /// changes it.
        /// </summary>
        private readonly FarmServerFixture _farm;
        /// <summary>
        /// Farm served at ActiveFarmFixture.Ip, whose state holds the working lists that the list
        /// test creates and deletes.
        /// </summary>
        private readonly ActiveFarmFixture _activeFarm;

        public WandTests(FarmServerFixture farm, ActiveFarmFixture activeFarm)
        {
            _farm = farm;
            _activeFarm = activeFarm;
            // Reset here, because PairedWand is static and would otherwise keep the settings,
            // beeps and display of the previous test.
            PairedWand.Reset();
        }

        /// <summary>The user scans the tag with the wand.</summary>
        private void Scan(string tag) => Run("wand " + tag);

        /// <summary>Logged in, the wand screen, the action (row of the action list) picked, the wand connected.</summary>
        private void StartWandAction(int action, string ip = "127.0.0.1")
        {
            StartAndLogIn(ip);
            OpenMenu("Menu_Wand");
            // Picking the action only taps its title; each test waits for the dialog that the
            // action opens.
            Do($"row action_list {action} action_title");
        }

        [Fact]
        public void AScannedTagShowsItsAnimalsMiniCardAndAnUnknownTagTheMessage()
        {
            // Row 3 is the Morning check action, as the wait message says; its scanning dialog
            // must be open before any scan.
            StartWandAction(3);
            WaitFor(() => Phone.Screen().Contains("<WandScanningDialog>"), "the scanning dialog of Morning check");

            Scan("982000000000103");
            WaitFor(() => Phone.Screen().Contains("<WandMiniCowCardDialog>") && Row("report_list", "103") == 1, "103's mini card and result");
            Assert.Equal("In List", PairedWand.Display);
            // The result dialog is closed so that the next scan comes back to the scanning dialog.
            Do("tap header_cancel_image");

            Scan("982000000000999");
            WaitFor(() => Phone.Screen().Contains("<WandResultItemDialog>") && Row("report_list", "WandError_AnimalNotFound") == 1, "the unknown tag's message");
            Assert.Equal("Not In List", PairedWand.Display);
            Do("tap header_cancel_image");

            // The known tag is scanned again, this time to reach the full cow card through the
            // mini card's button.
            Scan("982000000000103");
            Do("tap go_to_animal_card_button");
            WaitFor(() => Phone.Screen().Contains("<CowCardView>") && Text("title") == "103", "103's card");
        }

        [Fact]
        public void AnEidTagAssignedFromTheWandIsKeptByTheFarmServer()
        {
            // The animal is taken from the shared fixture first, so its tag can be checked and
            // cleared afterwards.
            var animal = _farm.State.AnimalByIdOrName("202");
            try
            {
                StartWandAction(1);
                Scan("982000000000777");
                Do("type assignTagAutoComplete 202");
                Do("tap assign_button");
                // The assign button disappearing marks the assignment as finished before the
                // server state is read.
                WaitFor(() => Row("report_list", "202") == 1 && Phone.Find("assign_button") == null, "the assigned tag's result");
                Assert.Equal("982000000000777", animal.RfidTag);
            }
            finally
            {
                // Cleared even on failure, so other tests on the shared farm see animal 202
                // without a tag.
                animal.RfidTag = null;
            }
        }

        [Fact]
        public void AWorkingListIsMadeFromAnAnimalAndAReportBeepsAsSetOnTheWandAndIsDeleted()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenMenu("Menu_WorkingList");
            // The active farm has LED tasks too: the wand's lists are the second tab.
            Do("tap btn_tabItem_workingList");
            Do("tap new_button");
            Do("type working_list_name Lame cows");
            // Row 3 of the beeps grid sets the list to three beeps, which the server value and the
            // wand's beep count are both checked against below.
            Do("row working_list_beeps_grid 3 working_list_beeps_checkbox");
            Do("tap add_animals_icon");
            Do("type dropdown_animal_search_box 201");
            Run("row dropdown_animal_search_box 1");
            Do("type dropdown_animal_search_box 202");
            Run("row dropdown_animal_search_box 1");
            Do("tap add_animals_dialog_apply_button");
            Do("row animal_list 2");
            Do("tap add_report_icon");
            Run("row spinnerReportItems 4");
            Do("tap add_report_dialog_apply_button");
            Do("tap btn_save");
            WaitFor(() => Row("working_list_list", "Lame cows") == 2, "the new list");
            // Read from the active farm's state, which shows that the save reached the server and
            // not just the list on the phone.
            var list = _activeFarm.State.WorkingLists.Single(l => (string)l["Name"] == "Lame cows");
            Assert.Equal(3, (int)list["NumberOfBeeps"]);
            // Two animals were searched for, but only 201 is expected in the saved list.
            Assert.Equal(new[] { "201" }, list["Animals"].Select(a => (string)a["AnimalName"]));
            Assert.Equal(new[] { "Report_HealthAlerts" }, list["Reports"].Select(r => (string)r["Name"]));

            OpenMenu("Menu_Wand");
            Do("row action_list 4 action_title");
            WaitFor(() => Phone.Screen().Contains("<WandScanningDialog>"), "the scanning dialog");
            Scan("982000000000201");
            // The scanned animal is in the list, so the wand beeps as many times as the list sets
            // and shows "In List".
            WaitFor(() => PairedWand.Beeps == 3, "three beeps");
            Assert.Equal("In List", PairedWand.Display);

            OpenMenu("Menu_WorkingList");
            Do("tap btn_tabItem_workingList");
            // Holding the row opens the delete dialog; Row returns null once the list is gone.
            Do("hold working_list_list 2");
            Do("tap delete_list_dialog_yes_button");
            WaitFor(() => Row("working_list_list", "Lame cows") == null, "the list deleted");
            Assert.DoesNotContain(_activeFarm.State.WorkingLists, l => (string)l["Name"] == "Lame cows");
        }

        [Fact]
        public void TheWandTypeIsToldByItsName()
        {
            // The lowercase "awr300" still gives Agrident, so case does not block the match; a
            // name that matches neither wand gives Unknown.
            Assert.Equal(WandType.Allflex, WandDeviceHelper.GetWandType("RS420 0001234"));
            Assert.Equal(WandType.Agrident, WandDeviceHelper.GetWandType("awr300 17"));
            Assert.Equal(WandType.Unknown, WandDeviceHelper.GetWandType("Car kit"));
        }

        [Fact]
        public void AnAgridentWandReadsOnlyEidTagsFromItsMinimumFirmware()
        {
            // This name makes the wand an Agrident wand, and 1.10 is firmware that the app
            // refuses, until it is raised to 1.11 below.
            PairedWand.Name = "AWR300 0042";
            PairedWand.Firmware = "1.10";
            try
            {
                // Flex tags need read mode 2, which an Agrident wand is not asked for.
                StartWandAction(2);
                WaitFor(() => Phone.Screen().Contains("<WandUnsupportedActionDialog>"), "the unsupported action");
                // The unsupported action leaves the wand unconnected.
                Assert.False(PairedWand.IsConnected);
                Do("tap header_cancel_image");

                Do("tap open_action_select");
                Do("row action_list 1 action_title");
                WaitFor(() => Phone.Screen().Contains("Enum_BluetoothError_WandNotCompatible"), "the firmware refused");
                PairedWand.Firmware = "1.11";
                // After the firmware is raised, the retry button connects, and the wand is put in
                // read mode 3.
                Do("tap button");
                WaitFor(() => Phone.Screen().Contains("<WandScanningDialog>") && PairedWand.ReadMode == 3, "the wand reading EID tags");

                // A flex tag is not read in read mode 3: the read times out and nothing shows.
                Scan("5101");
                Assert.Contains("<WandScanningDialog>", Phone.Screen());
                Assert.Equal(0, PairedWand.Beeps);
                // Closed, the scanning dialog stops its 30 s timeout, which would come in the next test's app.
                Do("tap header_cancel_image");
            }
            finally
            {
                // Restores the default name and firmware so that later tests get the usual wand.
                PairedWand.Reset();
            }
        }
    }
}
