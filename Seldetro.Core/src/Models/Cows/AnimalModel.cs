/*
 * Describes an animal by name, group, RFID and Renrevel tags, ORN and birth date. BirthDate is
 * nullable and read through EpochDateTimeConverter, so a missing date stays null.
 */
using System;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Group;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Cows
{
    public class AnimalModel
    {
        public string AnimalName { get; set; }

        public LightGroupModel Group { get; set; }

        public TagModel RfidTag { get; set; }

        public TagModel RenrevelTag { get; set; }

        public string ORN { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? BirthDate { get; set; }
    }
}
