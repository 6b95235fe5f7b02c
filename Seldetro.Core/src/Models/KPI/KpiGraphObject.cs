using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.KPI
{
    /// <summary>
    /// The KPI's graph: coloured sections between limits and, for a gradient, the colour stops.
    /// </summary>
    public class KpiGraphObject
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public KpiGraphType? Type { get; set; }

        public List<KpiSectionObject> Sections { get; set; }

        public List<KpiColorPointObject> ColorPoints { get; set; }
    }
}
