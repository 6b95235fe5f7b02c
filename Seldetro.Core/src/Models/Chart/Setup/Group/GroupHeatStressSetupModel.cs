/*
 * Group heat-stress chart setup: a BaseSetupModel whose series holds three SetupInfoModel entries,
 * for current rumination, eating and panting.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart.Setup.Group
{
    public class GroupHeatStressSetupModel : BaseSetupModel
    {
        public GroupHeatStressSetupSeries Series { get; set; }
    }

    /// <summary>
    /// Every entry has NullValueHandling.Ignore, so unset entries are left out of the JSON instead
    /// of written as null. On deserialization a missing key leaves the entry null.
    /// </summary>
    public class GroupHeatStressSetupSeries
    {
        /// <summary>
        /// Current Rumination
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel CurrentRumination { get; set; }

        /// <summary>
        /// Current Eating
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel CurrentEating { get; set; }

        /// <summary>
        /// Current Panting
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel CurrentPanting { get; set; }
    }
}
