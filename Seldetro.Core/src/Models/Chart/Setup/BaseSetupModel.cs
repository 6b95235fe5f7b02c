/*
 * Base for chart setup data, holding the event display setup under the JSON key Events.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart.Setup
{
    public class BaseSetupModel
    {
        [JsonProperty("Events")]
        public SetupInfoModel Events { get; set; }
    }
}
