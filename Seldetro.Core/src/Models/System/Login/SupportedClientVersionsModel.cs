/*
 * Holds the minimum iOS and Android client version strings, mapped from the JSON fields minIOS and
 * minAndroid; LoginModel carries it as SupportedVersions.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.Login
{
    public class SupportedClientVersionsModel
    {
        [JsonProperty(PropertyName = "minIOS")]
        public string MinMobileIOSVersion { get; set; }

        [JsonProperty(PropertyName = "minAndroid")]
        public string MinMobileAndroidVersion { get; set; }
    }
}
