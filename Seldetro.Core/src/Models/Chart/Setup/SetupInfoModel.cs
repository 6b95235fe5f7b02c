/*
 * Display options for one chart event or series in the setup.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart.Setup
{
    public class SetupInfoModel
    {
        public bool IsRemovable { get; set; }

        public bool IsSelected { get; set; }

        public bool IsInLegend { get; set; }

        public bool IsVisible { get; set; }

        public bool? VisibleForDays { get; set; }

        /// <summary>
        /// Derived and not serialised: true only when the item is both selected and in the legend.
        /// </summary>
        [JsonIgnore]
        public bool ShowInLegend
        {
            get { return IsSelected && IsInLegend; }
        }
    }
}
