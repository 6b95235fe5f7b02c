/*
 * A tag with an integer id, a TagType read through StringEnumNotExistConverter, and its number as
 * a string.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class TagModel
    {
        public int Id { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public TagType TagType { get; set; }

        public string TagNumber { get; set; }
    }
}
