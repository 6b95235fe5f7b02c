/*
 * Plain data bound from JSON for the About screen; the two enum properties go through
 * StringEnumNotExistConverter instead of default enum reading.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.System.BizModel;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.About
{
    /// <summary>
    /// The farm system's state as the About screen shows it.
    /// </summary>
    public class AboutModel
    {
        public bool Linked { get; set; }

        public ThirdPartyModel ThirdParty { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public SystemState State { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public BizModelState BizModel { get; set; }

        /// <summary>
        /// Cows and Heifers here are nullable enums, while YoungStock stays plain text.
        /// </summary>
        public PopulationPlanModel PopulationPlan { get; set; }
    }
}
