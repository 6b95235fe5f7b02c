/*
 * Response whose JSON "Result" array is read into a list of HomePageResultModel entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.DataFetcher
{
    public class HomePageResult
    {
        [JsonProperty(PropertyName = "Result")]
        public List<HomePageResultModel> Result { get; set; }
    }
}
