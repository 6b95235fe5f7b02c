using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.KPI
{
    /// <summary>
    /// A gradient stop; Position is a percentage of the graph's range.
    /// </summary>
    public class KpiColorPointObject
    {
        public double Position { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public KpiColorCode ColorCode { get; set; }
    }
}
