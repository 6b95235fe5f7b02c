/*
 * Wraps the single SoftwareBatchResponse enum value read from a JSON response.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Compatibility
{
    public class SoftwareBatchResponseModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public SoftwareBatchResponse SoftwareBatchResponse { get; set; }
    }
}
