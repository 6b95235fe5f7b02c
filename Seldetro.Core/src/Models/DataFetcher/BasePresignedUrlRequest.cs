/*
 * Base request body holding the server and mobile versions under camel-case JSON names. The
 * constructor takes the server version first, then the mobile version.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.DataFetcher
{
    public class BasePresignedUrlRequest
    {
        [JsonProperty(PropertyName = "currentServerVersion")]
        public string CurrentServerVersion { get; set; }

        [JsonProperty(PropertyName = "currentMobileVersion")]
        public string CurrentMobileVersion { get; set; }

        public BasePresignedUrlRequest(string currentServerVersion, string currentMobileVersion)
        {
            CurrentServerVersion = currentServerVersion;
            CurrentMobileVersion = currentMobileVersion;
        }
    }
}
