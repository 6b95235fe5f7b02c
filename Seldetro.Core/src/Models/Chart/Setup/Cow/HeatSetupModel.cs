using System;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart.Setup.Cow
{
    /// <summary>
    /// Heat chart setup for a single animal.
    /// </summary>
    public class HeatSetupModel : BaseSetupModel
    {
        public HeatSetupSeries Series { get; set; }
    }

    /// <summary>
    /// Has the same series as HealthSetupSeries, and null series are also left out of the JSON.
    /// </summary>
    public class HeatSetupSeries
    {
        /// <summary>
        /// Activity Change
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel ActivityChange { get; set; }

        /// <summary>
        /// Rumination Change
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel RuminationChange { get; set; }

        /// <summary>
        /// Rumination 24 hours
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel Rumination24Hours { get; set; }

        /// <summary>
        /// Milk Change
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel MilkChangePercentage { get; set; }

        /// <summary>
        /// Conductivity Change
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel ConductivityChange { get; set; }

        /// <summary>
        /// Young Stock HealthIndex
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel YoungStockHealthIndex { get; set; }

        /// <summary>
        /// Health Index Threshold
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel HealthIndexThreshold { get; set; }

        /// <summary>
        /// Activity Trend
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel ActivityTrend { get; set; }

        /// <summary>
        /// Daily Heavy Breathing Time
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel DailyHeavyBreathing { get; set; }

        /// <summary>
        /// Daily Rumination
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel DailyRumination { get; set; }

        /// <summary>
        /// Hourly Rumination
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel HourlyRumination { get; set; }

        /// <summary>
        /// Hourly Suckling
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel HourlySuckling { get; set; }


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

        /// <summary>
        /// Average Daily Rumination
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel AverageDailyRumination { get; set; }
    }
}
