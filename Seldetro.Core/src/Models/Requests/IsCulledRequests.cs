/*
 * Requests a change of an animal's culled state, serialized with the names cowId and newState.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Requests
{
    public class IsCulledRequests
    {
        /// <summary>
        /// Leaves CowId at 0 and NewState false until the properties are set.
        /// </summary>
        public IsCulledRequests()
        {
            
        }
        public IsCulledRequests(int cowId, bool newState)
        {
           CowId = cowId;
           NewState = newState;
        }
        [JsonProperty(PropertyName = "cowId")]
        public int CowId { get; set; }
        [JsonProperty(PropertyName = "newState")]
        public bool NewState { get; set; }
    }
}
