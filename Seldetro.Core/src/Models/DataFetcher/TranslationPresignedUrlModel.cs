/*
 * Holds the list of S3 key and URL pairs found under JSON "s3PathUrls".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.DataFetcher
{
    public class TranslationPresignedUrlModel
    {
        [JsonProperty(PropertyName = "s3PathUrls")]
        public List<S3PathModel> S3PathUrls { get; set; }
    }
}
