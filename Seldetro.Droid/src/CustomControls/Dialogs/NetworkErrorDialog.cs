/*
 * Singleton that manages a full-screen, non-cancelable network error dialog tied to one owner
 * activity. Start gets the top activity from MvvmCross, creates the dialog when none exists or it
 * belongs to another activity, then shows it on the UI thread. Stop dismisses it only when it is
 * showing and its owner is still alive. CreateDialog drops a dialog owned by a different activity
 * through DestroyView before building a new one. Each entry point writes a debug log line.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Seldetro.Core.Converters;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Infra;
using MvvmCross;

namespace Seldetro.Droid.CustomControls.Dialogs
{
    public class NetworkErrorDialog
    {
        public static NetworkErrorDialog Instance => Lazy.Value;

        private static readonly Lazy<NetworkErrorDialog> Lazy =
            new Lazy<NetworkErrorDialog>(() => new NetworkErrorDialog());

        private Dialog _loadDialog;

        public void CreateDialog(Activity parentActivity)
        {
            // The null-conditional skips all work when no activity is given.
            parentActivity?.RunOnUiThread(() =>
            {
                // A dialog already built for this activity is reused as is.
                if (_loadDialog != null && _loadDialog.OwnerActivity == parentActivity)
                {
                    return;
                }
				AppServices.GetIocDependcy<ILogService>()?.Info("DEBUG",
					  $"IniDialog NetworkErrorDialog, Dialog: {_loadDialog}, OwnerActivity: {parentActivity}, , IsDestroyed: {parentActivity?.IsDestroyed}");
                // Clears the previous dialog. If its owner is already destroyed, DestroyView skips
                // it, and the assignment below simply overwrites the field.
                DestroyView();
                // OwnerActivity is recorded so later calls can compare ownership and Stop can
                // check the owner's state.
                _loadDialog = new Dialog(parentActivity, Resource.Style.ActivityLoaderStyle)
                { OwnerActivity = parentActivity };
                var view = parentActivity.LayoutInflater.Inflate(Resource.Layout.layout_network_error_dialog, null);


                // Requested before SetContentView, as window features require.
                _loadDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                _loadDialog.SetContentView(view);
                _loadDialog.SetCanceledOnTouchOutside(false);
                _loadDialog.SetCancelable(false);

                var noInternet = view.FindViewById<CustomTextView>(Resource.Id.NewtWorkErrorView_NoInternet);
                var checkWifi = view.FindViewById<CustomTextView>(Resource.Id.NewtWorkErrorView_CheckWifi);

                // Both texts are looked up by key through the shared translation converter.
                noInternet.Text = TextSourceValueConverter.Instance.GetTranslation("NewtWorkErrorView_NoInternet");
                checkWifi.Text = TextSourceValueConverter.Instance.GetTranslation("NewtWorkErrorView_CheckWifi");

                // Stretches the window to fill the screen once the content is set.
                _loadDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);



            });
        }

        public void DestroyView()
        {
            // Relies on OwnerActivity being non-null whenever a dialog exists; every dialog
            // created in this class sets it.
            if (_loadDialog != null && !_loadDialog.OwnerActivity.IsDestroyed)
            {
                _loadDialog.Dismiss();
                _loadDialog = null;
            }
        }

        public void Start()
        {
            try
            {
                AppServices.GetIocDependcy<ILogService>().Info("DEBUG", $"Start NetworkErrorDialog Dialog: {_loadDialog}");
                var currentActivity = Mvx.IoCProvider.Resolve<MvvmCross.Platforms.Android.IMvxAndroidCurrentTopActivity>()
                    .Activity;
                if (currentActivity == null ||
                     currentActivity.IsDestroyed ||
                     currentActivity.IsFinishing)
                {
                    return;
                }

                // Built when none exists or the existing one belongs to another activity.
                if (_loadDialog == null || _loadDialog.OwnerActivity != currentActivity)
                {
                    CreateDialog(currentActivity);
                }

                // CreateDialog queues its build on the same UI thread before this action is
                // queued; called on the UI thread, RunOnUiThread runs it at once. Either way
                // _loadDialog is assigned before Show runs.
                currentActivity.RunOnUiThread(() =>
                {
                    _loadDialog.Show();
                });
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
            }
        }

        public void Stop()
        {
            try
            {
                AppServices.GetIocDependcy<ILogService>().Info("DEBUG",
                        $"Stop NetworkErrorDialog, Dialog: {_loadDialog}, OwnerActivity: {_loadDialog?.OwnerActivity}");
                // A dialog that exists but is hidden is kept for reuse rather than cleared.
                if (_loadDialog == null || _loadDialog.IsShowing == false)
                {
                    return;
                }

                var parentActivity = _loadDialog.OwnerActivity;

                // When the owner is gone or finishing, the dialog is left in the field; the next
                // Start for a different activity replaces it.
                if (parentActivity == null || parentActivity.IsDestroyed || parentActivity.IsFinishing)
                    return;
                _loadDialog.Dismiss();
                _loadDialog = null;
            }
            catch (Exception e)
            {
                AppServices.GetIocDependcy<ILogService>().HandleException(e);
            }
        }
    }
}
