/*
 * Holds an animal id with its detail entries kept as raw JSON objects.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Seldetro.Core.Models.Responses
{
    public class AnimalDetailsResult
    {
        public int AnimalId { get; set; }
        public IEnumerable<JObject> Details { get; set; }
    }
}
