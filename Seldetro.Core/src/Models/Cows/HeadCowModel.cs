/*
 * Summary record for one cow: ids, tag numbers, lactation, group, and creation and culling dates.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Cows
{
    public class HeadCowModel
    {
        public int Id { get; set; }

        public string AnimalId { get; set; }

        public string RfidTagNumber { get; set; }

        public string RenrevelTagNumber { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public LactationStatuses? LactationStatus { get; set; }

        /// <summary>
        /// The JSON key is Lactation, not LactationNumber.
        /// </summary>
        [JsonProperty(PropertyName = "Lactation")]
        public int LactationNumber { get; set; }

        public int DimAge { get; set; }
        public int GroupId { get; set; }
        public int GroupNumber { get; set; }
        public string GroupName { get; set; }

        /// <summary>
        /// CreationDate is not nullable, unlike CullingDate, which stays null when absent.
        /// </summary>
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime CreationDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? CullingDate { get; set; }

        /// <summary>
        /// Mapped to the lowercase JSON key isRemovable.
        /// </summary>
        [JsonProperty(PropertyName = "isRemovable")]
        public bool IsRemovable { get; set; }
    }
}
