/*
 * Answers the shared code's questions about the app and platform with fixed values. The exception
 * is the version, which is read from this assembly's metadata.
 */
using Seldetro.Core.Enums;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// The version is the version of this app's assembly.
    /// </summary>
    public class DeviceInfoProvider : IDeviceInfoProvider
    {
        private const string AppName = "Seldetro";

        public string GetAppVersion()
        {
            return typeof(DeviceInfoProvider).Assembly.GetName().Version.ToString(3);
        }

        public string GetAppName()
        {
            return AppName;
        }

        public DeviceOperationSystem GetDeviceOperationSystem()
        {
            return DeviceOperationSystem.Android;
        }
    }
}
