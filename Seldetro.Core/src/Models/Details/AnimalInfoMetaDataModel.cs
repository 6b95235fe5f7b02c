/*
 * Gathers the choices for editing an animal's details. Sires, dams and groups are held as models,
 * Renrevel and RFID tags as plain strings, and birth, calving and entry dates as DateResult
 * values.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Responses;

namespace Seldetro.Core.Models.Details
{
    public class AnimalInfoMetaDataModel
    {
        public List<SireModel> SireList { get; set; }

        public List<string> RenrevelTags { get; set; }

        public List<string> RfIdTags { get; set; }

        public DateResult BirthDates { get; set; }

        public DateResult CalvingDates { get; set; }

        public DateResult EntryDates { get; set; }

        public List<GroupsMetaDataModel> Groups { get; set; }

        public List<DamModel> DamList { get; set; }
    }
}
