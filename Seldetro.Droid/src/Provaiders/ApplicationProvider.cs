/*
 * Carries out the app-level actions that the shared code asks of the platform, each one resolving
 * the top activity through MvvmCross at call time. Actions that touch the UI are posted to that
 * activity's UI thread. When there is no activity, they do nothing. The side menu calls go through
 * RunOnMainView, which acts only when MainView is on top.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views.InputMethods;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Droid.Views;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Acts on the activity currently on top; the side menu exists only on MainView, so the menu
    /// calls do nothing on other screens.
    /// </summary>
    public class ApplicationProvider : IApplicationProvider
    {
        /// <summary>
        /// Resolved on every access, so it follows whichever activity is on top at that moment; it
        /// may be null between activities.
        /// </summary>
        private static Activity CurrentActivity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        /// <summary>
        /// The browser is an app outside this one, so the url is only logged.
        /// </summary>
        public void OpenWebBrowser(string url)
        {
            AppServices.GetIocDependcy<ILogService>().Info(AppConsts.LogTag.Navigation, $"Open web browser: {url}");
        }

        public void TerminateApplication()
        {
            // Finishes this activity and those below it with the same task affinity, closing the
            // app's screens.
            CurrentActivity?.FinishAffinity();
        }

        public void HideKeyBoard()
        {
            var activity = CurrentActivity;
            activity?.RunOnUiThread(() =>
            {
                var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                // Uses the decor view's window token, so the keyboard closes whichever view in the
                // activity holds it; 0 asks for no extra hide flags.
                inputMethodManager?.HideSoftInputFromWindow(activity.Window.DecorView.WindowToken, 0);
            });
        }

        public bool CheckIfSimulator()
        {
            // True for the common emulator signatures: a fingerprint starting with generic, or a
            // model containing Emulator or Android SDK built for. A device matching none of these
            // returns false.
            return Build.Fingerprint.StartsWith("generic", StringComparison.Ordinal)
                   || Build.Model.Contains("Emulator")
                   || Build.Model.Contains("Android SDK built for");
        }

        public void CloseSideBarMenu()
        {
            RunOnMainView(mainView => mainView.CloseSideBarMenu());
        }

        public void OpenSideBarMenu()
        {
            RunOnMainView(mainView => mainView.OpenSideBarMenu());
        }

        public void ToggleSideBarMenu()
        {
            RunOnMainView(mainView => mainView.ToggleSideBarMenu());
        }

        private static void RunOnMainView(Action<MainView> action)
        {
            // The pattern both checks the type and captures the activity once, so the action runs
            // on that same MainView.
            if (CurrentActivity is MainView mainView)
            {
                mainView.RunOnUiThread(() => action(mainView));
            }
        }
    }
}
