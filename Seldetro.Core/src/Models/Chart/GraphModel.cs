/*
 * Request identifying a cow and which of its graphs to fetch.
 */
using Seldetro.Core.Models.Chart.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart
{
    public class GraphModel
    {
        public int CowId { get; set; }

        [JsonConverter(typeof(GraphType))]
        public GraphType GraphId { get; set; }
    }
}
