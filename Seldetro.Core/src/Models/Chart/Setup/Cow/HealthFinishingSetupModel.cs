/*
 * Health chart setup for finishing animals. Its series inherits every HealthSetupSeries entry and
 * adds a finishing health index, which is left out of the JSON when null.
 */
using System;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart.Setup.Cow
{
    public class HealthFinishingSetupModel : BaseSetupModel
    {
        public HealthFinishingSetupSeries Series { get; set; }
    }

    public class HealthFinishingSetupSeries : HealthSetupSeries
    {
        /// <summary>
        /// Finishing Health Index
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SetupInfoModel FinishingHealthIndex { get; set; }
    }
}
