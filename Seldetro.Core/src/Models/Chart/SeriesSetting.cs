/*
 * Drawing settings for one chart series: its kind, name, line and area colours, and line
 * thickness.
 */
using Seldetro.Core.Models.Chart.Enums;

namespace Seldetro.Core.Models.Chart
{
    public class SeriesSetting
    {
        public SeriesTypes SeriesType { get; set; }
        public SeriesNames SeriesName { get; set; }

        public string SeriesLineColor { get; set; }
        public string SeriesAreaColor { get; set; }

        public int StrokeThickness { get; set; }
    }
}
