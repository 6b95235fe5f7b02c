/*
 * Group daily heat-stress chart setup: a BaseSetupModel whose series holds three SetupInfoModel
 * entries, for average daily rumination, eating and panting.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart.Setup.Group
{
    public class GroupDailyHeatStressSetupModel : BaseSetupModel
    {
        public GroupDailyHeatStressSetupSeries Series { get; set; }
    }

    /// <summary>
    /// Every entry has NullValueHandling.Ignore, so unset entries are left out of the serialized
    /// JSON instead of appearing as null. A missing key leaves the entry null when read back.
    /// </summary>
    public class GroupDailyHeatStressSetupSeries
    {
        /// <summary>
        /// Average Daily Rumination
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel AverageDailyRumination { get; set; }

        /// <summary>
        /// Average Daily Eating
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel AverageDailyEating { get; set; }

        /// <summary>
        /// Average Daily Panting
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel AverageDailyPanting { get; set; }
    }
}
