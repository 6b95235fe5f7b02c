/*
 * Portrait-only host activity for fragments with custom back handling. Back does nothing when the
 * top fragment has no view-model, sends the app to the background on the start screen, and routes
 * through the toolbar's left command on the main and language settings screens. Every other case
 * uses the default back behaviour. The activity listens for back-stack changes and finishes itself
 * when the fragment manager holds no live fragments.
 */
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Droid.CustomControls.Dialogs;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.Views.Frags;
using Seldetro.Droid.Views.Frags.Settings;
using Android.Support.V4.App;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace Seldetro.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop, WindowSoftInputMode = Android.Views.SoftInput.AdjustNothing)]
    public class StartView : MvxAppCompatActivity<StartViewModel>, Android.Support.V4.App.FragmentManager.IOnBackStackChangedListener
    {
        // to prevent the exit of the app when fragment is in the middle of the Stack
        public override void OnBackPressed()
        {
            // A null fragment list makes the lifted comparison false, so both null and empty lists
            // fall back to the default behaviour.
            if (!(SupportFragmentManager.Fragments?.Count >= 1))
            {
                base.OnBackPressed();
                return;
            }
            // The last fragment in the list is treated as the visible one; if it is not an
            // MvxFragment or has no view-model, back is ignored.
            var currentFragment = SupportFragmentManager.Fragments.LastOrDefault() as MvxFragment;
            var currentFragmentType = currentFragment?.ViewModel?.GetType();
            //  start fragment
            if (currentFragmentType == null) return;
            // The start screen is recognised by the VersioningAttribute on its view-model type.
            // Moving the task to the back keeps this activity alive instead of finishing it.
            if (((VersioningAttribute) Attribute.GetCustomAttribute(currentFragmentType, typeof(VersioningAttribute)))?.ViewModelType == ViewModelType.StartViewModel)
            { 
                MoveTaskToBack(true);
                return;
            }
            // The settings screens handle back through their toolbar command so that their own
            // navigation runs; if the command is null, back is ignored.
            if (currentFragment is MainSettingsView)
            {

                var toolbar = ((MainSettingsView)currentFragment).ViewModel.SettingsToolBarViewModel;
                toolbar?.LeftClickCommand?.Execute(null);
                return;
            }
            if (currentFragment is LanguageSettingsView)
            {

                ((LanguageSettingsView)currentFragment).ViewModel.SettingsToolBarViewModel?.LeftClickCommand
                    ?.Execute(null);
                return;

            }
            base.OnBackPressed();
        }

        public void OnBackStackChanged()
        {
            // Called after each back-stack change, so popping the last fragment closes the
            // activity.
            if (NeedNavigation())
                Finish();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The shared progress dialog is bound to this activity here and again on every resume.
            CustomProgressDialog.Instance.CreateDialog(this);

            AppThemeUtil.SetStatusBarColor(this, "#178B82");

            // The listener is registered before the content is set and removed in OnDestroy, so
            // the fragment manager drops its reference to this activity.
            SupportFragmentManager.AddOnBackStackChangedListener(this);
            SetContentView(Resource.Layout.container_activity);
        }

        protected override void OnResume()
        {
            base.OnResume();
            CustomProgressDialog.Instance.CreateDialog(this);
        }

        protected override void OnDestroy()
        {
            SupportFragmentManager.RemoveOnBackStackChangedListener(this);
            base.OnDestroy();
        }

        private bool NeedNavigation()
        {
            // True only when a list exists and is empty or contains only null entries; a null list
            // returns false and the activity stays open.
            return SupportFragmentManager.Fragments != null &&
                   (SupportFragmentManager.Fragments.Count == 0 ||
                   SupportFragmentManager.Fragments.All(f => f == null));
        }
    }
}
