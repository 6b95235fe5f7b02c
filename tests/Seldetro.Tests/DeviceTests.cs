using System;
using Newtonsoft.Json;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels.EventActions.Tags;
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

        private void Touch(string command)
        {
            Assert.True(Phone.Execute(command), command);
            Phone.RunUntilIdle();
        }

        private void WaitForCard(string view, string title) =>
            WaitFor(() => Phone.Screen().Contains($"<{view}>") && Text("title") == title, $"the {view} of {title}");

        [Fact]
        public void ATagTouchedDuringTheReplaceTagScanIsSavedAsTheAnimalsNewTag()
        {
            var heifer = _farm.State.AnimalById(8);
            try
            {
                StartAndLogIn(ActiveFarmFixture.Ip);

                // The replace-tag screen has no layout yet: its view model is opened, scanned and saved as the screen would.
                var replaceTag = new ReplaceTagActionViewModel();
                var action = new EventActionModel { EntityId = heifer.Id, AvailableEvents = new AvailableEventsModel { Type = EventType.ReplaceTag } };
                Phone.RunWork((Action)(() =>
                {
                    replaceTag.Prepare(new InitParamsWithType<ClientNavigation> { JsonParams = JsonConvert.SerializeObject(action) });
                    replaceTag.Initialize();
                }));
                WaitFor(() => replaceTag.TagTypeSelectedItem?.Model == TagType.Renrevel && replaceTag.NfcVisible, "the Renrevel tag type with NFC");
                Phone.RunWork((Action)(() => replaceTag.NfcViewModel.StartNfcScanCommand.Execute(null)));
                WaitFor(() => replaceTag.NfcViewModel.IsNfcScanning, "the scan");

                Touch("nfc GM-7208");
                Assert.Equal("7208", replaceTag.RenrevelTagCompleteSearchModel.Text);
                Assert.False(replaceTag.NfcViewModel.IsNfcScanning);
                // The scan has ended: the next tag goes to no app.
                Assert.False(Phone.Execute("nfc GM-7209"));

                Phone.RunWork((Action)(() => replaceTag.SaveCommand.Execute(null)));
                WaitFor(() => heifer.RenrevelTag == "7208", "the new tag on the farm server");
            }
            finally
            {
                heifer.RenrevelTag = null;
            }
        }

        [Fact]
        public void APushForACowOpensItsCardOverTheDashboard()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            Touch("push {\"CowId\": 3, \"PushAlertType\": \"NewCowInHeat\"}");
            WaitForCard("CowCardView", "103");
            Assert.Contains("<DashboardView>", Phone.Screen());
        }

        [Fact]
        public void AGroupRoutinePushOpensTheGroupCardEvenWithACow()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            Touch("push {\"CowId\": 3, \"GroupId\": 2, \"PushAlertType\": \"GroupRoutine\"}");
            WaitForCard("GroupCardView", "Milking 2");
        }

        [Fact]
        public void APushWhileLoggedOutOpensItsCardAfterTheSplashAndLogIn()
        {
            SetDirectIp(ActiveFarmFixture.Ip);
            Touch("push {\"CowId\": 2, \"PushAlertType\": \"Distress\"}");
            WaitForLogin();
            LogIn();
            WaitForCard("CowCardView", "102");
        }
    }
}
