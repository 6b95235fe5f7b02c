/*
 * Launch activity that makes sure MvvmCross setup is initialized before base.OnCreate runs. It
 * keeps the shared network error dialog attached only while the activity is in the foreground. Any
 * push-notification JSON that arrives in the launch intent or a later intent is deserialized and
 * stored on the app repository. NoHistory removes it from the back stack once the user leaves.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels;
using Seldetro.Droid.CustomControls.Dialogs;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.IoC;
using MvvmCross;
using MvvmCross.Platforms.Android.Core;
using Seldetro.Core.Interfaces;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Support.V7.App;

namespace Seldetro.Droid.Views
{
    [Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop)]
    [MvxActivityPresentation]
    public class SplashView : MvxAppCompatActivity<SplashViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Enabled before any inflation so that vector drawables can be loaded from resources
            // on older platform versions.
            AppCompatDelegate.CompatVectorFromResourcesEnabled = true;

            // Not to forget to call Initialize on the Singleton
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext)
                .EnsureInitialized();

             // The dialog is created here and again on each resume because pause and destroy tear
             // down its view.
             NetworkErrorDialog.Instance.CreateDialog(this);

            // Base OnCreate runs only after setup is initialized, since the MvvmCross activity
            // needs the framework ready to create its view-model.
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.start_view);

            SetPushModel(Intent);

        }

        protected override void OnResume()
        {
            NetworkErrorDialog.Instance.CreateDialog(this);
            base.OnResume();
        }

        protected override void OnPause()
        {
            NetworkErrorDialog.Instance.DestroyView();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            NetworkErrorDialog.Instance.DestroyView();

            base.OnDestroy();
        }

        protected override void OnNewIntent(Intent intent)
        {
            // With SingleTop, a relaunch while this activity is on top arrives here instead of
            // creating a new instance, so the payload is stored here as well.
            SetPushModel(intent);
            base.OnNewIntent(intent);
        }

        private void SetPushModel(Intent intent)
        {
            var pushModelString = intent.GetStringExtra("PushNotificationModel");
            // A missing or empty extra leaves the repository's current push model unchanged.
            if (string.IsNullOrEmpty(pushModelString)) {
                return;
            }

            // The deserialized model is stored as returned, without any further checks.
            var pushModel = JsonHelper.DeSerializerResponse<PushNotificationModel>(pushModelString, null);
            var appRepository = Mvx.IoCProvider.Resolve<IAppRepository>();
            appRepository.CurrentPushModel = pushModel;
        }
    }
}
