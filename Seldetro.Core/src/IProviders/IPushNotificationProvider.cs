/*
 * Asynchronous registration with, and unregistration from, a push notification service.
 */
using System.Threading.Tasks;

namespace Seldetro.Core.IProviders
{
    public interface IPushNotificationProvider
    {
        Task RegisterToPushService();

        Task UnRegisterFromPushService();
    }
}
