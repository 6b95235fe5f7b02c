using System.Diagnostics;
using System.Threading.Tasks;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Stands in for the push service registration: nothing is registered, the calls are logged.
    /// </summary>
    public class PushNotificationProvider : IPushNotificationProvider
    {
        public Task RegisterToPushService()
        {
            Debug.WriteLine("Push: register");
            return Task.CompletedTask;
        }

        public Task UnRegisterFromPushService()
        {
            Debug.WriteLine("Push: unregister");
            return Task.CompletedTask;
        }
    }
}
