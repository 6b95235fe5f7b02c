/*
 * A cow event point for a chart, read from JSON: which event it is, when it happened, and an
 * optional localized tooltip.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Reports;
using Newtonsoft.Json;
using System;

namespace Seldetro.Core.Models.Chart
{
    public class CowEventGraphModel : EventGraphModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EventsName Name { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime X { get; set; }

        /// <summary>
        /// Separate from the inherited Tooltip string. When passed to CowAnnotationModel, a
        /// non-null value supplies the event name.
        /// </summary>
        public DynamicLocalizationModel ToolTip { get; set; }
    }
}
