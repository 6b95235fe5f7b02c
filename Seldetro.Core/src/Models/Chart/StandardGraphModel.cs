/*
 * A named chart series read from JSON, together with its list of points.
 */
using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Chart.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart
{
    public class StandardGraphModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public SeriesNames SeriesName { get; set; }

        public List<PointModel> Values { get; set; }
    }
}
