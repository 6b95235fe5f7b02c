/*
 * One error entry: an ErrorTypes key read through StringEnumNotExistConverter, and a field name.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums.Error;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Errors
{
    public class ErrorModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ErrorTypes Key { get; set; }

        public string FieldName { get; set; }
    }
}
