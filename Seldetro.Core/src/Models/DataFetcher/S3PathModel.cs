/*
 * Pairs an S3 path key with a URL, read from JSON "s3PathKey" and "url".
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.DataFetcher
{
    public class S3PathModel
    {
        [JsonProperty(PropertyName = "s3PathKey")]
        public string S3PathKey { get; set; }
        
        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }
    }
}
