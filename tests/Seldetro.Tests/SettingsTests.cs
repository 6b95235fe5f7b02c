using MvvmCross;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>Settings, hidden settings, About, web page, dialogs, background sync and dev tools, driven through the host's Phone.</summary>
    public sealed class SettingsTests : PhoneTest
    {
        [Fact]
        public void HoldingTheLoginLogoOpensTheHiddenSettingsWhichSwitchTheEnvironmentAndItsServer()
        {
            WaitForLogin();

            Do("hold imgLogo");
            Do("row spinner_environment 3");
            Assert.Equal("Dev", Text("app_mode_name"));
            Do("tap right_icon_toolbar");

            WaitForLogin();
            var login = Mvx.IoCProvider.Resolve<ILoginService>();
            Assert.Equal(EnvironmentMode.Dev, login.AppEnvironment);
            Assert.Equal("https://proxy-dev.example/ReverseProxy/rest/api", login.BaseUrl);
        }

        [Fact]
        public void TheSideMenuSettingsListTheItemsAndDataSharingOpensItsSignIn()
        {
            StartAndLogIn();

            OpenSettings();

            Assert.Contains("\"RegulatoryInformation_SettingsTitle\"", Phone.Screen());
            Do("row list_view 4");
            WaitFor(() => Phone.Screen().Contains("<DataSharingLogInView>"), "the data-sharing sign-in");
        }

        [Fact]
        public void DataSharingSignInNeedsBothFieldsAndShowsAFailedSignIn()
        {
            StartAndLogIn();
            OpenSettings();
            Do("row list_view 4");

            Do("type txtUserName manager@greenmeadow.example");
            Assert.False(Phone.Find("apply_button").Enabled);
            Do("type txtPassword Pasture-2023");
            Do("tap apply_button");

            WaitFor(() => Text("lbl_errorMessage") == "Enum_ErrorTypes_Null", "the failed sign-in");
        }

        /// <summary>The side menu's Settings row.</summary>
        private void OpenSettings()
        {
            Do("home");
            Do("row list_view 6");
            WaitFor(() => Phone.Screen().Contains("<MainSettingsView>"), "the settings menu");
        }
    }
}
