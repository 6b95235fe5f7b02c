/*
 * Holds the server version string read from the JSON field ServerVersion.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.Login
{
    public class AuthStatusModel
    {
        [JsonProperty(PropertyName = "ServerVersion")]
        public string ServerVersion { get; set; }
    }
}
