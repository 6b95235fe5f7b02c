/*
 * One home page entry with a name, method, controller path and version, each bound to a JSON
 * property of exactly the same name.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.DataFetcher
{
    public class HomePageResultModel
    {
        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "Method")]
        public string Method { get; set; }

        [JsonProperty(PropertyName = "ControllerPath")]
        public string ControllerPath { get; set; }

        [JsonProperty(PropertyName = "Version")]
        public string Version { get; set; }
    }
}
