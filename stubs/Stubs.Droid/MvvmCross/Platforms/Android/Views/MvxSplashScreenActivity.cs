// Replacement of MvvmCross's Android platform (splash activity that starts the app), written from Seldetro's callers.
using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// Shows its layout while the setup runs (in OnCreate), then, once resumed, runs the app start
    /// (IMvxAppStart registered by the app) a single time; the start navigates to the first screen.
    /// </summary>
    public abstract class MvxSplashScreenActivity : MvxActivity
    {
        private readonly int _resourceId;

        protected MvxSplashScreenActivity(int resourceId = 0)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (_resourceId != 0)
                SetContentView(_resourceId);
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (MvxAndroidSetupSingleton.EnsureSingletonAvailable(this).TryMarkAppStarted())
                ActivityHost.Post(RunAppStart);
        }

        protected virtual void RunAppStart()
        {
            Mvx.IoCProvider.Resolve<IMvxAppStart>().Start().ContinueWith(
                t => Console.Error.WriteLine("MvvmCross: the app start failed: " + t.Exception),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
