/*
 * Generic response that adds a typed payload, read from JSON "result", to ErrorModelResult's
 * fields.
 */
using Seldetro.Core.Models.Responses;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.DataFetcher
{
    public class BasePresignedUrlResult<TResult> : ErrorModelResult
    {
        [JsonProperty(PropertyName = "result")]
        public TResult Result { get; set; }
    }
}
