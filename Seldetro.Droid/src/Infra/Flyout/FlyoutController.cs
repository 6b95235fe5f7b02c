/*
 * Shows alert flyouts on the current activity by posting a FlyoutAdapter call to its UI thread.
 */
using System.Threading.Tasks;
using Android.App;
using Seldetro.Core.Infra.Flyout;
using Seldetro.Droid.CustomControls.Flyout;

namespace Seldetro.Droid.Infra.Flyout {
    public class FlyoutController : IFlyoutController {
        /// <summary>
        /// Looked up on every access, so the lambda reads the current activity again when it runs.
        /// </summary>
        Activity Activity => Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
        public void ShowAlertFlyout(FlyoutData data) {
            // RunOnUiThread takes an Action, so the async lambda is not awaited and the method
            // returns before the flyout finishes.
            Activity.RunOnUiThread(async () => {
                var fa = new FlyoutAdapter();
                await fa.ShowAlertFlyout(Activity, data);
            });
        }

        public Task<bool> ShowConfirmationFlyout(FlyoutConfirmationData data) {
            return Task.FromResult(true);
        }
    }
}
