/*
 * Splash activity that launches the app in portrait, shows the launch layout while MvvmCross
 * starts, and is kept out of history.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Views;

namespace Seldetro.Droid.Views
{
    [Activity(
                  
                    MainLauncher = true,
                    NoHistory = true,
                    Theme = "@style/MyTheme.Splash",
                    LaunchMode = LaunchMode.SingleTop,
                    Icon = "@drawable/app_icon",
                    ScreenOrientation = ScreenOrientation.Portrait)]
    public class LaunchScreen : MvxSplashScreenActivity
    {
        /// <summary>
        /// Passes the splash layout resource for the base class to display during startup.
        /// </summary>
        public LaunchScreen()
            : base(Resource.Layout.LaunchScreen)
        {
        }
    }
}
