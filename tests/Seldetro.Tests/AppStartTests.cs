using System;
using System.IO;
using Android.App;
using Android.Views;
using Android.Widget;
using FarmServer;
using Microsoft.AspNetCore.Builder;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Core;
using Seldetro.Core.Interfaces;
using Seldetro.Droid.Views;
using Seldetro.Host;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The farm server stand-in on 127.0.0.1:80, the port the Direct IP setting always uses.</summary>
    public sealed class FarmServerFixture : IDisposable
    {
        private readonly WebApplication _server =
            FarmServerApp.Start("http://127.0.0.1:80", Path.Combine(AppContext.BaseDirectory, "farm.json"));

        public void Dispose()
        {
            _server.StopAsync().GetAwaiter().GetResult();
            _server.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }

    /// <summary>Runs after the parallel collections and alone: its tests replace the container and the started activities.</summary>
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<FarmServerFixture>
    {
    }

    /// <summary>A fresh app per test, joined by Setup and App as the host does, driven through the host's Phone.</summary>
    [Collection("App")]
    public sealed class AppStartTests : IDisposable
    {
        private const string Password = "Meadow-2024";
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
        private readonly string _data = Path.Combine(Path.GetTempPath(), "seldetro-app-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter _log = new StringWriter();
        private readonly Phone _phone;

        public AppStartTests()
        {
            CurrentServices.PrimeApiHelper();
            MvxIoCProvider.Initialize();
            MvxAndroidSetupSingleton.Reset();
            ActivityHost.Reset();
            _phone = new Phone(_data) { Out = _log };
            _phone.Start();
        }

        public void Dispose()
        {
            ActivityHost.Reset();
            try
            {
                Directory.Delete(_data, true);
            }
            catch (IOException)
            {
            }
        }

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
            WaitFor(() => _phone.Screen().Contains("\"DirectIpSettings_Title\" \"127.0.0.1\""), "the address in the settings");
        }

        [Fact]
        public void LogInReachesTheDashboard()
        {
            SetDirectIp();
            LogIn(Password);

            WaitForDashboard();
            Assert.Equal("Green Meadow Dairy", Text("title"));
        }

        [Fact]
        public void WrongPasswordStaysOnLoginAndSaysSo()
        {
            SetDirectIp();
            LogIn("Pasture-2023");

            WaitFor(() => Text("txt_validationMessage") == "Login_Unauthorized", "the unauthorized message");
            Assert.IsType<StartView>(ActivityHost.Current);
        }

        [Fact]
        public void LogOutGoesBackToLogin()
        {
            SetDirectIp();
            LogIn(Password);
            WaitForDashboard();

            Do("home");
            Do("row list_view 8");

            WaitForLogin();
            Assert.Equal("", Text("txtPassword"));
        }

        /// <summary>Settings, Direct IP, 127.0.0.1, save; then back on Login.</summary>
        private void SetDirectIp()
        {
            WaitForLogin();
            Do("tap directIpSettingsIcon");
            Do("row list_view 2");
            Do("tap fragment_confirmation_close_btn");
            Do("type ip_address_network_part_one_edit_text 127");
            Do("type directIpNetworkPartTwoTextEdit 0");
            Do("type directIpHostPartOneTextEdit 0");
            Do("type ip_address_host_part_two_edit_text 1");
            Do("tap right_icon_toolbar");
            WaitFor(() => _phone.Screen().Contains("\"DirectIpSettings_Title\" \"127.0.0.1\""), "the saved address");
            Do("back");
            WaitForLogin();
        }

        private void LogIn(string password)
        {
            Do("type txtUserName manager@greenmeadow.example");
            Do("type txtPassword " + password);
            Do("type txtFarmId GREENMEADOW");
            Do("tap loginBtn");
        }

        private void WaitForLogin() =>
            WaitFor(() => ActivityHost.Current is StartView && _phone.Find("txtUserName") != null, "Login");

        private void WaitForDashboard() =>
            WaitFor(() => ActivityHost.Current is MainView && _phone.Screen().Contains("<DashboardView>")
                && (_phone.Find("reports_list") as ViewGroup)?.ChildCount > 0, "the Dashboard with its reports");

        private string Text(string id) => (_phone.Find(id) as TextView)?.Text;

        /// <summary>A host command, once its view is shown and enabled (and the list has the row), then until idle.</summary>
        private void Do(string command)
        {
            var words = command.Split(' ');
            if (words.Length > 1)
            {
                WaitFor(() => _phone.Find(words[1]) is View view && view.Enabled
                    && (words[0] != "row" || (view as ViewGroup)?.ChildCount >= int.Parse(words[2])), $"[{words[1]}] for '{command}'");
            }

            Assert.True(_phone.Execute(command), $"'{command}' failed: {_log}");
            _phone.RunUntilIdle();
        }

        /// <summary>Runs the app's UI work until the condition holds.</summary>
        private void WaitFor(Func<bool> condition, string what)
        {
            var until = DateTime.UtcNow + Timeout;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, $"No {what} within {Timeout.TotalSeconds} s. Screen:\n{_phone.Screen()}{_log}");
                if (_phone.Queue.TryTake(out var work, 50))
                {
                    _phone.RunWork(work);
                }
            }
        }
    }
}
