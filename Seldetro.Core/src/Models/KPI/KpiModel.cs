using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Reports.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.KPI
{
    /// <summary>
    /// One KPI of a report category, with its current value and the graph it is drawn on.
    /// </summary>
    public class KpiModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public KpiName Name { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ReportCategory Category { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public KpiColorCode? ColorCode { get; set; }

        public bool IsFavorite { get; set; }

        public KpiValueObject MainValue { get; set; }

        public KpiGraphObject Graph { get; set; }
    }
}
