/*
 * Starts the app from the splash and walks through the login screen: the direct address setting, a
 * good login, a refused password, an empty user name and logging out. Each test checks what the
 * screen shows and, where it matters, the service state behind it.
 */
using Android.App;
using MvvmCross;
using Seldetro.Core.Interfaces;
using Seldetro.Droid.Views;
using Xunit;

namespace Seldetro.Tests
{
    public sealed class AppStartTests : PhoneTest
    {
        [Fact]
        public void StartGoesFromTheSplashToLogin()
        {
            WaitForLogin();

            Assert.Equal("Login_Login", Text("loginBtn"));
        }

        [Fact]
        public void DirectIpPointsTheAppAtTheFarmServer()
        {
            SetDirectIp();

            Assert.Equal("http://127.0.0.1/api", Mvx.IoCProvider.Resolve<ILoginService>().BaseUrl);
            Do("tap directIpSettingsIcon");
            WaitFor(() => Phone.Screen().Contains("\"DirectIpSettings_Title\" \"127.0.0.1\""), "the address in the settings");
        }

        [Fact]
        public void LogInReachesTheDashboard()
        {
            SetDirectIp();
            LogIn();

            WaitForDashboard();
            Assert.Equal("Green Meadow Dairy", Text("title"));
        }

        [Fact]
        public void WrongPasswordStaysOnLoginAndSaysSo()
        {
            SetDirectIp();
            LogIn("Pasture-2023");

            WaitFor(() => Text("txt_validationMessage") == "Login_Unauthorized", "the unauthorized message");
            // StartView is still the current activity, so the refusal did not navigate away from
            // login.
            Assert.IsType<StartView>(ActivityHost.Current);
        }

        [Fact]
        public void AnEmptyUserNameIsRefusedAndTheCorrectedFormLogsIn()
        {
            SetDirectIp();
            Do("type txtPassword " + Password);
            Do("type txtFarmId GREENMEADOW");
            Do("tap loginBtn");
            WaitFor(() => Text("txt_validationMessage") == "Login_UserNameValidation", "the user-name validation");

            // The password and farm id typed earlier are still in the form, so only the user name
            // is added before the second tap.
            Do("type txtUserName manager@greenmeadow.example");
            Do("tap loginBtn");

            WaitForDashboard();
        }

        [Fact]
        public void LogOutGoesBackToLogin()
        {
            StartAndLogIn();

            OpenMenu("Menu_LogOut");

            WaitForLogin();
            Assert.Equal("", Text("txtPassword"));
        }
    }
}
