/*
 * Reports the app's version and name and the device operating system.
 */
using Seldetro.Core.Enums;

namespace Seldetro.Core.IProviders
{
    public interface IDeviceInfoProvider
    {
        string GetAppVersion();
        string GetAppName();
        DeviceOperationSystem GetDeviceOperationSystem();
    }
}
