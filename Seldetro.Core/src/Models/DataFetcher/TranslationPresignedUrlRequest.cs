/*
 * Builds a request listing one S3 path key per requested language. The constructor takes the
 * mobile version before the server version, the reverse of the base constructor, and swaps them
 * when forwarding.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.DataFetcher
{
    public class TranslationPresignedUrlRequest : BasePresignedUrlRequest
    {
        [JsonProperty(PropertyName = "s3PathKeys")]
        public List<string> S3PathKeys { get; set; }

        public TranslationPresignedUrlRequest(HashSet<string> langList, FarmMode farmMode,
            string currentMobileVersion, string currentServerVersion) :
            base(currentServerVersion, currentMobileVersion)
        {
            S3PathKeys = new List<string>();

            foreach (var lang in langList)
            {
                // Language "en" gives
                // translations/Mobile/{currentMobileVersion}/{farmMode}/en.json, with farmMode
                // written as its enum member name.
                S3PathKeys.Add($"translations/Mobile/{currentMobileVersion}/{farmMode}/{lang}.json");
            }
        }
    }
}
