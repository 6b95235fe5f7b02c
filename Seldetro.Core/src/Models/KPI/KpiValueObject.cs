/*
 * Holds a KPI value as a nullable rounded number, so a missing value stays null, and its type read
 * through StringEnumNotExistConverter.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.KPI
{
    public class KpiValueObject
    {
        public double? RoundedValue { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public KpiValueType Type { get; set; }
    }
}
