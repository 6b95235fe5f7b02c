/*
 * Describes a KPI gauge as ordered ranges, a graph type, a current value and colour stops.
 */
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.Models.Wrappers
{
    public class BreedingWindowWrapper
    {
        public List<RangeInfoWrapper> Ranges { get; set; }
        public KpiGraphType GraphType { get; set; }
        public float? CurrentValue { get; set; }
        public List<(double, string)> GradientColor { get; set; } = new List<(double, string)>();

        public BreedingWindowWrapper(params RangeInfoWrapper[] rangeInfos)
        {
            Ranges = new List<RangeInfoWrapper>(rangeInfos);
        }

        /// <summary>
        /// The bounds come from the first range's start and the last range's end, so ranges 10–20
        /// and 20–35 give 10 and 35. No ranges gives 0 for both.
        /// </summary>
        public double MinValue => Ranges?.FirstOrDefault()?.StartValue ?? 0;
        public double MaxValue => Ranges?.LastOrDefault()?.EndValue ?? 0;
    }
}
