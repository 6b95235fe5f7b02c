/*
 * Describes a EULA entry: version, type, name, a nullable approval flag, a farm mode, and an
 * optional biz model state read from the JSON field bizModel; both enums pass through
 * StringEnumNotExistConverter.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.System.BizModel;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.Login
{
    public class EulaModel
    {
        public string Version { get; set; }
        public string Type { get; set; }
        [JsonProperty(PropertyName = "bizModel")]
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public BizModelState? BizModelMode { get; set; }
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public FarmMode FarmMode { get; set; }
        public bool? Approved { get; set; }
        public string Name { get; set; }
    }
}
