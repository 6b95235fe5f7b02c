/*
 * New female animal record, adding a lactation number stored under the JSON key Lactation and an
 * optional calving date.
 */
using System;
using Seldetro.Core.Helpers;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Cows
{
    public class NewFemaleModel : AnimalModel
    {
        [JsonProperty("Lactation")]
        public int LactationNumber { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? CalvingDate { get; set; }
    }
}
