/*
 * Abstract base for one animal detail row, holding its name, category, value type, edit flags and
 * metadata string; subclasses add a typed Value. Type is bound to JSON "type". EditType is
 * nullable, so it stays null when absent.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details
{
    public abstract class AnimalDetailModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public DetailName Name { get; set; }

        public bool IsEditable { get; set; } 

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public Category Category { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        [JsonProperty(PropertyName = "type")]
        public DetailValueType Type { get; set; }

        public string Metadata { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EditType? EditType { get; set; }
    }
}
