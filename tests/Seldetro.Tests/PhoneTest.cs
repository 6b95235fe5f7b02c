using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using FarmServer;
using Microsoft.AspNetCore.Builder;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Seldetro.Core.Interfaces;
using Seldetro.Droid.Views;
using Seldetro.Host;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The farm server stand-in on 127.0.0.1:80, the port the Direct IP setting always uses, with farm.json.</summary>
    public class FarmServerFixture : IDisposable
    {
        private readonly WebApplication _server;

        public FarmServerFixture() : this("127.0.0.1", "farm.json", null)
        {
        }

        protected FarmServerFixture(string ip, string seedName, Action<JObject> changeSeed)
        {
            var seed = Path.Combine(AppContext.BaseDirectory, "farm.json");
            if (changeSeed != null)
            {
                var farm = JObject.Parse(File.ReadAllText(seed));
                changeSeed(farm);
                seed = Path.Combine(Path.GetTempPath(), seedName);
                File.WriteAllText(seed, farm.ToString());
            }
            _server = FarmServerApp.Start($"http://{ip}:80", seed);
        }

        /// <summary>The farm the server keeps, for a test that needs it in a given state first.</summary>
        public FarmState State => (FarmState)_server.Services.GetService(typeof(FarmState));

        /// <summary>Runs the test, then puts the farm's events and animals back as they were (other tests share the farm).</summary>
        public void Restoring(Action test)
        {
            var events = State.Events.ToList();
            var animals = JsonConvert.SerializeObject(State.Animals);
            try
            {
                test();
            }
            finally
            {
                State.Events.RemoveAll(e => !events.Contains(e));
                State.Animals = JsonConvert.DeserializeObject<List<Animal>>(animals);
            }
        }

        public void Dispose()
        {
            _server.StopAsync().GetAwaiter().GetResult();
            _server.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }

    /// <summary>A test's own seed on 127.0.0.2:80: farm.json's farm, active, on the Up model with the Premium bundles and the Enhanced mode, a trial link, past the app's gates.</summary>
    public sealed class ActiveFarmFixture : FarmServerFixture
    {
        public const string Ip = "127.0.0.2";

        public ActiveFarmFixture() : base(Ip, "seldetro-active-farm.json", seed =>
        {
            seed["Farm"]["ServerStatus"] = "Active";
            seed["Farm"]["BizModel"] = "Up";
            seed["Farm"]["ApplicationBundle"] = "Premium";
            seed["Farm"]["PremiumTrialLink"] = "http://www.herdapp.example/trial?device=[DEVICE]&origin=[ORIGIN]";
            seed["Farm"]["FarmMode"] = "Enhanced";
            seed["Animals"][0]["SortPenId"] = 2;
        })
        {
        }
    }

    /// <summary>Runs after the parallel collections and alone: its tests replace the container and the started activities.</summary>
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<FarmServerFixture>, ICollectionFixture<ActiveFarmFixture>
    {
    }

    /// <summary>A fresh app per test, joined by Setup and App as the host does, driven through the host's Phone.</summary>
    [Collection("App")]
    public abstract class PhoneTest : IDisposable
    {
        protected const string Password = "Meadow-2024";
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
        private readonly string _data = Path.Combine(Path.GetTempPath(), "seldetro-app-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter _log = new StringWriter();

        protected PhoneTest()
        {
            CurrentServices.PrimeApiHelper();
            MvxIoCProvider.Initialize();
            MvxAndroidSetupSingleton.Reset();
            ActivityHost.Reset();
            Phone = new Phone(_data) { Out = _log };
            Phone.Start();
        }

        protected Phone Phone { get; }

        public void Dispose()
        {
            // The app in front polls its farm server until it stops listening: the next test's app must be the only one.
            if (Mvx.IoCProvider.TryResolve<IApplicationContextService>(out var context))
            {
                context.StopListening();
            }

            ActivityHost.Reset();
            // The app's error dialog is one for the process and shows nothing while it holds one: the next test's app starts without.
            typeof(Seldetro.Droid.CustomControls.Dialogs.DialogError).GetField("_loadDialog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(Seldetro.Droid.CustomControls.Dialogs.DialogError.Instance, null);
            try
            {
                Directory.Delete(_data, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Settings, Direct IP, the address, save; then back on Login.</summary>
        protected void SetDirectIp(string ip = "127.0.0.1")
        {
            var parts = ip.Split('.');
            WaitForLogin();
            Do("tap directIpSettingsIcon");
            Do("row list_view 2");
            Do("tap fragment_confirmation_close_btn");
            Do("type ip_address_network_part_one_edit_text " + parts[0]);
            Do("type directIpNetworkPartTwoTextEdit " + parts[1]);
            Do("type directIpHostPartOneTextEdit " + parts[2]);
            Do("type ip_address_host_part_two_edit_text " + parts[3]);
            Do("tap right_icon_toolbar");
            WaitFor(() => Phone.Screen().Contains($"\"DirectIpSettings_Title\" \"{ip}\""), "the saved address");
            Do("back");
            WaitForLogin();
        }

        protected void LogIn(string password = Password)
        {
            Do("type txtUserName manager@greenmeadow.example");
            Do("type txtPassword " + password);
            Do("type txtFarmId GREENMEADOW");
            Do("tap loginBtn");
        }

        /// <summary>Direct IP at the farm server on ip, log in, wait for the Dashboard.</summary>
        protected void StartAndLogIn(string ip = "127.0.0.1")
        {
            SetDirectIp(ip);
            LogIn();
            WaitForDashboard();
        }

        protected void WaitForLogin() =>
            WaitFor(() => ActivityHost.Current is StartView && Phone.Find("txtUserName") != null, "Login");

        protected void WaitForDashboard() =>
            WaitFor(() => ActivityHost.Current is MainView && Phone.Screen().Contains("<DashboardView>")
                && (Phone.Find("reports_list") as ViewGroup)?.ChildCount > 0, "the Dashboard with its reports");

        protected string Text(string id) => (Phone.Find(id) as TextView)?.Text;

        /// <summary>A host command on no shown view of its own (a menu item, a scan, a suggestion or a spinner's item), then until idle.</summary>
        protected void Run(string command)
        {
            Assert.True(Phone.Execute(command), command);
            Phone.RunUntilIdle();
        }

        /// <summary>Picks the animal in the toolbar's search (a menu item, not a view): its card opens.</summary>
        protected void OpenFromSearch(string animal)
        {
            Run("tap action_search");
            Do("type search_src_text " + animal);
            Run("row search_src_text 1");
        }

        /// <summary>On a cow card's events tab: opens the list of events to record and picks the one of that name.</summary>
        protected void PickAction(string eventName)
        {
            Do("tap fab");
            WaitFor(() => Row("event_action_list", eventName) != null, eventName);
            Do($"row event_action_list {Row("event_action_list", eventName)}");
        }

        /// <summary>Picks item n (from 1) of the spinner once it holds it.</summary>
        protected void Pick(string spinner, int n)
        {
            WaitFor(() => (Phone.Find(spinner) as Spinner)?.Adapter?.Count >= n, $"item {n} of [{spinner}]");
            Run($"row {spinner} {n}");
        }

        /// <summary>A host command, once its view is shown and enabled (and the list has the row), then until idle.</summary>
        protected void Do(string command)
        {
            var words = command.Split(' ');
            if (words.Length > 1)
            {
                WaitFor(() => Phone.Find(words[1]) is View view && view.Enabled
                    && (words[0] != "row" || (view as ViewGroup)?.ChildCount >= int.Parse(words[2])), $"[{words[1]}] for '{command}'");
            }

            Assert.True(Phone.Execute(command), $"'{command}' failed: {_log}");
            Phone.RunUntilIdle();
        }

        /// <summary>Runs the app's UI work until the condition holds.</summary>
        protected void WaitFor(Func<bool> condition, string what)
        {
            var until = DateTime.UtcNow + Timeout;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, $"No {what} within {Timeout.TotalSeconds} s. Screen:\n{Phone.Screen()}{_log}");
                if (Phone.Queue.TryTake(out var work, 50))
                {
                    Phone.RunWork(work);
                }
            }
        }

        /// <summary>Opens the side menu and taps the row with that title.</summary>
        protected void OpenMenu(string title)
        {
            Do("home");
            WaitFor(() => Row("list_view", title) != null, title);
            Do($"row list_view {Row("list_view", title)}");
        }

        /// <summary>The number (from 1) of the row of the list that shows the text, or null.</summary>
        protected int? Row(string list, string text)
        {
            var rows = Phone.Find(list) as ViewGroup;
            for (var i = 0; rows != null && i < rows.ChildCount; i++)
            {
                if (Shows(rows.GetChildAt(i), text))
                {
                    return i + 1;
                }
            }

            return null;
        }

        protected static bool Shows(View view, string text) =>
            (view as TextView)?.Text == text
            || (view is ViewGroup group && Enumerable.Range(0, group.ChildCount).Any(i => Shows(group.GetChildAt(i), text)));
    }
}
