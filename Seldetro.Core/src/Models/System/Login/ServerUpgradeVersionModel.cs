/*
 * Holds whether a server upgrade is available, from JSON field upgradeavailable.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.Login
{
    public class ServerUpgradeVersionModel
    {
        [JsonProperty(PropertyName = "upgradeavailable")]
        public bool IsUpgradeAvailable { get; set; }
    }
}
