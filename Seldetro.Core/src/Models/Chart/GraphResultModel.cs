/*
 * Common chart response: the data series, an optional threshold line, and optional recent
 * consistency figures and severity.
 */
using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Chart.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart
{
    public class GraphResultModel
    {
        public List<StandardGraphModel> Series { get; set; }
        /// <summary>
        /// These nullable values stay null when the response omits them.
        /// </summary>
        public int? ThresholdLine { get; set; }
        public int? LastDaysAverage { get; set; }
        public int? LastDaysConsistency { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ConsistencySeverity? ConsistencySeverity { get; set; }
    }
}
