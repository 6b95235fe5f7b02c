/*
 * Holds one KPI range: a color code read from JSON through StringEnumNotExistConverter, plus the
 * minimum and maximum limits.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.KPI
{
    public class KpiSectionObject
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public KpiColorCode ColorCode { get; set; }

        public double MinSectionLimit { get; set; }

        public double MaxSectionLimit { get; set; }
    }
}
