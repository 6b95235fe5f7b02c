/*
 * Status of a data sharing sign-in: a success flag, a provisioning link, an error type and a
 * polling status. Both enums are read through StringEnumNotExistConverter.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Enums.Error;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.DataSharing
{
    public class DataSharingSignInStatusResponse
    {
        public string ProvisioningLink { get; set; }

        public bool Succeeded{ get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ErrorTypes Error { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public DataSharingSignInStatus PollingStatus { get; set; }
    }
}
