/*
 * Describes this client as a name, type and version serialized under those lower-case JSON names,
 * and exposes one shared instance built from fixed name and type constants plus the app version
 * from IDeviceInfoProvider.
 */
using Seldetro.Core.IProviders;
using MvvmCross;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System
{
    public class RenrevelClientTypeModel
    {
        private const string ClientName = "optional";
        private const string ClientType = "mobile";

        private static RenrevelClientTypeModel _instance;
        /// <summary>
        /// Built on first read, so an IDeviceInfoProvider must already be registered in the
        /// MvvmCross IoC container by then.
        /// </summary>
        public static RenrevelClientTypeModel Instance { get => _instance ?? (_instance = GetInstance()); }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        private static RenrevelClientTypeModel GetInstance()
        {
            return new RenrevelClientTypeModel
            {
                Name = ClientName,
                Type = ClientType,
                Version = Mvx.IoCProvider.Resolve<IDeviceInfoProvider>().GetAppVersion()
            };
        }
    }
}
