using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Wand;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.WorkingList
{
    /// <summary>
    /// An animal as the wand shows it after a scan. ManualData marks data looked up for an animal
    /// that is not in the list, and Unassigned a tag that belongs to no animal.
    /// </summary>
    public class WorkingListAnimalData
    {
        public int AnimalId { get; set; }

        public string AnimalName { get; set; }

        public string RfIdTagNumber { get; set; }

        public int RenrevelTagNumber { get; set; }

        public string GroupName { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public LactationStatuses Status { get; set; }

        public int NumberOfBeeps { get; set; }

        public List<WandReportModel> AppearInReports { get; set; }

        public bool ManualData { get; set; }

        public bool Unassigned { get; set; }
    }
}
