/*
 * Sends animal detail entries under the JSON name "details".
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Details;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Requests
{
    public class AnimalDetailsRequest
    {
        public AnimalDetailsRequest()
        {
            // Starting with an empty list means a new request serializes as an empty array rather
            // than null.
            Details = new List<AnimalDetailModel>();
        }
        
        [JsonProperty(PropertyName = "details")]
        public IEnumerable<AnimalDetailModel> Details { get; set; }
    }
}
