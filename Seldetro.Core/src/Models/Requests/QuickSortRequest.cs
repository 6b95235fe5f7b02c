/*
 * Builds an immutable quick-sort request for an animal, with a pen id that may be null.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Requests
{
    public class QuickSortRequest
    {
        public QuickSortRequest(int animalId, int? penId)
        {
            AnimalId = animalId;
            PenId = penId;
        }

        /// <summary>
        /// The JsonProperty attributes fix the serialized names, so they are not affected by any
        /// naming rules.
        /// </summary>
        [JsonProperty(PropertyName = "AnimalId")]
        public int AnimalId { get; }

        [JsonProperty(PropertyName = "PenId")]
        public int? PenId { get; }
    }
}
