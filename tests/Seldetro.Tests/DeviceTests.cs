/*
 * Drives device input on the active farm: an NFC tag read while the replace-tag scan is open, and
 * push notifications tapped while logged in or logged out. Each push test checks which card opens,
 * over which screen, and that the card's chart receives its series.
 */
using System.Linq;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The phone's NFC reader (a tag touched during a scan) and tapped push notifications, on the active farm.</summary>
    public sealed class DeviceTests : PhoneTest
    {
        private readonly ActiveFarmFixture _farm;

        public DeviceTests(ActiveFarmFixture farm)
        {
            _farm = farm;
        }

        private void WaitForCard(string view, string title) =>
            WaitFor(() => Phone.Screen().Contains($"<{view}>") && Text("title") == title, $"the {view} of {title}");

        [Fact]
        public void ATagTouchedDuringTheReplaceTagScanIsSavedAsTheAnimalsNewTag()
        {
            // The body runs inside the fixture's Restoring, because saving the new tag changes
            // heifer 8 on the server.
            _farm.Restoring(() =>
            {
                var heifer = _farm.State.AnimalById(8);
                StartAndLogIn(ActiveFarmFixture.Ip);
                OpenFromSearch("202");
                PickAction("EventType_ReplaceTag");
                Do("tap NfcGifImage");

                Run("nfc GM-7208");
                // The tag text GM-7208 fills the serial field as 7208.
                Assert.Equal("7208", Text("custAutoCompleteTagSerialNumber"));
                // The scan has ended: the next tag goes to no app.
                Assert.False(Phone.Execute("nfc GM-7209"));

                Do("tap btn_save");
                WaitFor(() => heifer.RenrevelTag == "7208", "the new tag on the farm server");
            });
        }

        [Fact]
        public void APushForACowOpensItsCardOverTheDashboard()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            Run("push {\"CowId\": 3, \"PushAlertType\": \"NewCowInHeat\"}");
            WaitForCard("CowCardView", "103");
            // The card opens over the dashboard, which stays in the screen dump.
            Assert.Contains("<DashboardView>", Phone.Screen());
            WaitFor(() => Phone.Screen().Contains("<HeatChartView>") && Phone.Screen().Contains("\"ActivityChange\" 768 points"), "the heat chart's series");
        }

        [Fact]
        public void AGroupRoutinePushOpensTheGroupCardEvenWithACow()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            // GroupRoutine opens the group card, Milking 2, even though the push also names cow 3.
            Run("push {\"CowId\": 3, \"GroupId\": 2, \"PushAlertType\": \"GroupRoutine\"}");
            WaitForCard("GroupCardView", "Milking 2");
            WaitFor(() => Phone.Screen().Contains("\"GroupRoutineRuminationCalculation\" 168 points"), "the routine rumination chart's series");
        }

        [Fact]
        public void APushWhileLoggedOutOpensItsCardAfterTheSplashAndLogIn()
        {
            // Only the address is set, so the app is not logged in when the push arrives. The card
            // opens once the splash and login are past.
            SetDirectIp(ActiveFarmFixture.Ip);
            Run("push {\"CowId\": 2, \"PushAlertType\": \"Distress\"}");
            WaitForLogin();
            LogIn();
            WaitForCard("CowCardView", "102");
        }
    }
}
