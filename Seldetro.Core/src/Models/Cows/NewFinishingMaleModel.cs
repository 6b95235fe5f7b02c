/*
 * New finishing male record, adding an optional castration date in epoch form.
 */
using System;
using Seldetro.Core.Helpers;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Cows
{
    public class NewFinishingMaleModel : FinishingAnimalModel
    {
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? CastrationDate { get; set; }
    }
}
