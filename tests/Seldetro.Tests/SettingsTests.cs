/*
 * Drives the app end to end through the host's Phone to check the settings screens, About, the
 * compatibility and update dialogs, the premium trial's background sync and the developer tools.
 * Most tests log in to the default farm, and those passing ActiveFarmFixture.Ip log in to the
 * seeded active farm, whose server-side state the fixture's State can edit. Steps go through Do
 * with screen commands, and WaitFor polls until a condition holds, naming what it waits for.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Webkit;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Services;
using Syncfusion.SfPdfViewer.Android;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>Settings, hidden settings, About, web page, dialogs, background sync and dev tools, driven through the host's Phone.</summary>
    public sealed class SettingsTests : PhoneTest
    {
        /// <summary>
        /// Gives the trial test access to the seeded farm's server-side state.
        /// </summary>
        private readonly ActiveFarmFixture _farm;

        public SettingsTests(ActiveFarmFixture farm)
        {
            _farm = farm;
        }

        [Fact]
        public void HoldingTheLoginLogoOpensTheHiddenSettingsWhichSwitchTheEnvironmentAndItsServer()
        {
            WaitForLogin();

            // Holding the logo opens the hidden settings, the third environment row selects Dev,
            // and the toolbar's right icon saves and returns to the login screen.
            Do("hold imgLogo");
            Do("row spinner_environment 3");
            Assert.Equal("Dev", Text("app_mode_name"));
            Do("tap right_icon_toolbar");

            WaitForLogin();
            // The switch reaches the login service itself, which must now report Dev and that
            // environment's proxy base URL.
            var login = Mvx.IoCProvider.Resolve<ILoginService>();
            Assert.Equal(EnvironmentMode.Dev, login.AppEnvironment);
            Assert.Equal("https://proxy-dev.example/ReverseProxy/rest/api", login.BaseUrl);
        }

        [Fact]
        public void TheSideMenuSettingsListTheItemsAndDataSharingOpensItsSignIn()
        {
            StartAndLogIn();

            OpenSettings();

            // On the default farm the list offers regulatory information but no group routine
            // events; the fourth row opens the data-sharing sign-in.
            Assert.Contains("\"RegulatoryInformation_SettingsTitle\"", Phone.Screen());
            Assert.DoesNotContain("GroupsRoutineEvents_SettingsTitle", Phone.Screen());
            Do("row list_view 4");
            WaitFor(() => Phone.Screen().Contains("<DataSharingLogInView>"), "the data-sharing sign-in");
        }

        [Fact]
        public void ThePickedLanguageIsSavedAndShownInTheSettings()
        {
            StartAndLogIn();
            OpenSettings();

            // Row 1 opens the language list and row 9 is Deutsch; saving stores the code that the
            // localization service then reports.
            Do("row list_view 1");
            Do("row language_report_list 9");
            Do("tap right_icon_toolbar");

            WaitFor(() => Phone.Screen().Contains("#1 \"Language\" \"Deutsch\""), "the saved language");
            Assert.Equal("de-de", Mvx.IoCProvider.Resolve<ILocalizationService>().UserLanguageCode);
        }

        [Fact]
        public void GroupRoutineEventsOfAnEnhancedPremiumFarmAreListedEditedAddedAndDeleted()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);
            OpenSettings();

            // The row is found by its title because its position depends on the farm's items.
            TapRow("GroupsRoutineEvents_SettingsTitle");
            Do("row list_view 1");
            // The first event's editor opens with Milking selected, and applying it unchanged must
            // keep its time and both groups in the list.
            Assert.Equal("Enums_GroupRoutineEventType_Milking", (Phone.Find("event_name") as MvxAppCompatSpinner)?.SelectedItem?.ToString());
            Do("tap apply_button");
            WaitFor(() => Phone.Screen().Contains("#1 \"Enums_GroupRoutineEventType_Milking 05:00\" \"Milking 1, Milking 2\""), "the list after the edit");

            Do("tap new_button");
            // Execute returns false when a command cannot run, so this asserts that the type
            // spinner has a third row.
            Assert.True(Phone.Execute("row event_name 3"));
            Do("type start_time 06:30");
            // Apply stays hidden until at least one group is added.
            Assert.Null(Phone.Find("apply_button"));
            // Each group is typed and then picked from its first suggestion once that appears;
            // deleting the first chip leaves only Milking 2, which the new third row must show.
            Do("type group_id_autocomplete Milking 1");
            WaitFor(() => Phone.Execute("row group_id_autocomplete 1"), "the group's suggestion");
            Do("type group_id_autocomplete Milking 2");
            WaitFor(() => Phone.Execute("row group_id_autocomplete 1"), "the group's suggestion");
            Do("row groups 1 deletebtn");
            Do("tap apply_button");
            WaitFor(() => Phone.Screen().Contains("#3 \"Enums_GroupRoutineEventType_HeadLocking 06:30\" \"Milking 2\""), "the added event");

            // Deleting asks for confirmation, and the list must come back without the head-locking
            // event, which also removes what the test added.
            Do("row list_view 3");
            Do("tap delete_evet_button");
            Do("tap delete_list_dialog_yes_button");
            WaitFor(() => Phone.Screen().Contains("<GroupRoutineEventsListView>") && !Phone.Screen().Contains("HeadLocking"), "the list without it");
        }

        [Fact]
        public void DataSharingSignInNeedsBothFieldsAndShowsAFailedSignIn()
        {
            StartAndLogIn();
            OpenSettings();
            Do("row list_view 4");

            Do("type txtUserName manager@greenmeadow.example");
            // Apply stays disabled while the password is empty.
            Assert.False(Phone.Find("apply_button").Enabled);
            Do("type txtPassword Pasture-2023");
            Do("tap apply_button");

            // The attempt must end with the failure text in the error label.
            WaitFor(() => Text("lbl_errorMessage") == "Enum_ErrorTypes_Null", "the failed sign-in");
        }

        [Fact]
        public void AboutShowsTheVersionsPlanAndSuspensionAndOpensTheThirdPartyNotice()
        {
            StartAndLogIn();

            OpenAbout();

            // On the default farm About shows the signed-in user, the Starter plan and the
            // suspension notice, and offers no free trial.
            Assert.Equal("manager@greenmeadow.example", Text("username_info_layout"));
            Assert.Contains("#1 \"Enum_ApplicationPlan_Starter\"", Phone.Screen());
            Assert.Equal("AboutView_SuspendedTitle AboutView_SuspendedMessage", Text("txtSuspended"));
            Assert.Null(Phone.Find("start_free_trial_layout"));
            Do("tap third_party_ingo_layout");
            // The notice counts as opened once the PDF viewer holds a document with content.
            WaitFor(() => (Phone.Find("pdfViewer") as SfPdfViewer)?.Document?.Length > 0, "the third-party notice");
        }

        [Fact]
        public void AboutOnAnActiveFarmWithATrialOffersItsWebPage()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);

            OpenAbout();

            // The active farm is not suspended, and its trial row opens the trial page in the
            // in-app web view with device and origin in the query.
            Assert.Null(Phone.Find("txtSuspended"));
            Do("tap start_free_trial_layout");
            WaitFor(() => (Phone.Find("mywebview") as WebView)?.Url == "http://www.herdapp.example/trial?device=Mobile&origin=About", "the trial page");
        }

        [Fact]
        public void TheServerUpgradePromptAsksTheServerAndSaysItCannotUpdate()
        {
            StartAndLogIn();

            // The dialog is raised straight through the compatibility service with a server
            // version string; confirming leads to the cannot-update alert, and closing that alert
            // must leave no alert on screen.
            Phone.RunWork((Action)(() => Mvx.IoCProvider.Resolve<ICompatibilityService>().ShowServerUncompatibilityDialog("0.9")));
            Do("tap YesNoDialog_BtnYes");

            WaitFor(() => Phone.Screen().Contains("\"Enum_AlertDialogTypes_UpdateVersionRequiredCantUpdate_Title\""), "the cannot-update dialog");
            Do("tap fragment_confirmation_close_btn");
            Assert.DoesNotContain("AlertDialogTypes", Phone.Screen());
        }

        [Fact]
        public void TheAppUpdatePromptRunsTheCancelActionOnNo()
        {
            StartAndLogIn();
            var cancelled = false;

            // The cancel action sets the flag when it runs, so WaitFor can tell that No invoked
            // it; the No button carries the cancel label, and the dialog then closes.
            Phone.RunWork((Action)(() => Mvx.IoCProvider.Resolve<ICompatibilityService>().ShowClientUpdateVersionDialog(() => Task.FromResult(cancelled = true))));
            WaitFor(() => Phone.Screen().Contains("\"ClientUpdateVersion_Body\""), "the app-update prompt");
            Assert.Contains("[YesNoDialog_BtnNo] Button \"ClientUpdateVersion_Cancel\"", Phone.Screen());
            Do("tap YesNoDialog_BtnNo");

            WaitFor(() => cancelled, "the cancel action");
            Assert.Null(Phone.Find("YesNoDialog_BtnNo"));
        }

        [Fact]
        public void BackgroundSyncLoadsTheAwaitedTrialAndTheDashboardActivatesIt()
        {
            // Marking the farm's trial as awaiting approval makes the app show a prompt after
            // login, and tapping Yes activates the trial.
            _farm.State.Farm.PremiumTrialStatus = "AwaitingApproval";
            _farm.State.Touch("PremiumTrialStarts");
            try
            {
                StartAndLogIn(ActiveFarmFixture.Ip);

                Do("tap YesNoDialog_BtnYes");

                var setup = Mvx.IoCProvider.Resolve<IApiService>().Setup;
                // The server and the cached PremiumTrial entry must both reach Active; the cache
                // is polled until it leaves AwaitingApproval so that a stale read does not fail
                // the test early.
                WaitFor(() => setup.GetPremiumTrial().Result.Data?.Status == PremiumTrialStatus.Active, "the active trial on the server");
                Func<PremiumTrialStatus> cached = () => CacheHelper.GetObject<PremiumTrialStatusModel>("PremiumTrial").Result.Status;
                WaitFor(() => cached() != PremiumTrialStatus.AwaitingApproval, "the edited trial in the cache");
                Assert.Equal(PremiumTrialStatus.Active, cached());
            }
            finally
            {
                // Resetting the status in finally keeps later tests on the shared farm from seeing
                // a pending trial, even when an assertion fails.
                _farm.State.Farm.PremiumTrialStatus = "None";
            }
        }

        [Fact]
        public void TheDevEnvironmentTriesTheAlertDialogsShowsTheTrackedAnalyticsAndSwitchesToPseudoLocalizedTexts()
        {
            // Switching to Dev through the hidden settings first brings in the developer rows and
            // menus this test uses.
            WaitForLogin();
            Do("hold imgLogo");
            Do("row spinner_environment 3");
            Do("tap right_icon_toolbar");
            StartAndLogIn();

            OpenSettings();
            // The dialog tester's second row shows the update-required alert, and the two backs
            // leave the tester and then the settings.
            TapRow("Dialog Tester Runner");
            Do("row dialog_tester_list 2");
            WaitFor(() => Phone.Screen().Contains("\"Enum_AlertDialogTypes_UpdateVersionRequired_Title\""), "the tapped row's dialog");
            Do("tap fragment_confirmation_close_btn");
            Do("back");
            Do("back");

            // The analytics presenter must list the dashboard view tracked after login.
            OpenMenu("Analytics Presenter");
            WaitFor(() => Text("text")?.Contains("ViewName = 'dashboard'") == true, "the tracked dashboard view");
            Do("home");
            OpenMenu("Psuedo Localization");
            // The toggle swaps the registered localization service for the pseudo-localized one,
            // after which the dashboard shows no plain Fertility text.
            Do("tap ToggleButtonIsActive");

            Assert.IsType<PseudoLocalizationService>(Mvx.IoCProvider.Resolve<ILocalizationService>());
            Do("home");
            WaitFor(() => Phone.Screen().Contains("<DashboardView>") && !Phone.Screen().Contains("\"Fertility\""), "the pseudo-localized Dashboard");
        }

        /// <summary>The side menu's About row.</summary>
        private void OpenAbout()
        {
            OpenMenu("Menu_About");
            // About counts as open once the mobile version field shows the app version.
            WaitFor(() => Text("mobile_version_layout") == "1.0.0", "About");
        }

        /// <summary>The side menu's Settings row.</summary>
        private void OpenSettings()
        {
            OpenMenu("Menu_Settings");
            WaitFor(() => Phone.Screen().Contains("<MainSettingsView>"), "the settings menu");
        }

        /// <summary>Taps the row with that title in the last shown [list_view].</summary>
        private void TapRow(string title)
        {
            WaitFor(() => Phone.Screen().Contains($"\"{title}\""), title);
            // The lines after the first one naming [list_view] are taken as its rows in order, and
            // the index plus one is the 1-based row: a title on the third such line taps row 3,
            // and a missing title gives row 0.
            var rows = Phone.Screen().Split('\n').SkipWhile(l => !l.Contains("[list_view]")).Skip(1).ToList();
            Do($"row list_view {rows.FindIndex(l => l.Contains($"\"{title}\"")) + 1}");
        }
    }
}
