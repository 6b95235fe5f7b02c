/*
 * Full record of one cow read from JSON: identity, tags, branch, group, parents, lactation data,
 * and three sire choices besides Sire. Enums use StringEnumNotExistConverter and dates use
 * EpochDateTimeConverter.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Details
{
    public class CowDetailsModel
    {
        public string AnimalId { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public Branch Branch { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// CowId is an int, separate from the string AnimalId.
        /// </summary>
        public int CowId { get; set; }

        public DamModel Dam { get; set; }

        public bool DNB { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? EntryDate { get; set; }

        public GroupsMetaDataModel Group { get; set; }

        public bool IsDamEditable { get; set; } 

        /// <summary>
        /// Not nullable, so a value missing from JSON reads as 0.
        /// </summary>
        public int LactationNumber { get; set; }

        public bool IsLactationSectionEditable { get; set; }

        /// <summary>
        /// Like BirthDate and EntryDate, this is null when the JSON gives no value.
        /// </summary>
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? LastCalvingDate { get; set; }

        public string OrnNumber { get; set; }

        public TagModel RfIdTag { get; set; }

        public TagModel RenrevelTag { get; set; }

        /// <summary>
        /// Nullable here, unlike Sex in AnimalInfoModel, so an absent value stays null rather than
        /// the enum default.
        /// </summary>
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public Sex? Sex { get; set; }

        public SireModel Sire { get; set; }

        public SireModel SireChoice1 { get; set; }

        public SireModel SireChoice2 { get; set; }

        public SireModel SireChoice3 { get; set; }
    }
}
