/*
 * Detail row whose JSON "value" is read as a nullable DateTime through EpochDateTimeConverter.
 */
using System;
using Seldetro.Core.Helpers;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class DetailLong : AnimalDetailModel
    {
        [JsonConverter(typeof(EpochDateTimeConverter))]
        [JsonProperty(PropertyName = "value")]
        public DateTime? Value { get; set; }
    }
}
