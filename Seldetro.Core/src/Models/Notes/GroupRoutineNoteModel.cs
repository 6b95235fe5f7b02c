using System;
using System.Collections.Generic;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Group;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Notes
{
    /// <summary>
    /// A group routine note. Id is null for a note not yet created; no groups means all groups.
    /// </summary>
    public class GroupRoutineNoteModel
    {
        public int? Id { get; set; }

        public string Name { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime StartDateTime { get; set; }

        public List<LightGroupModel> Groups { get; set; }
    }
}
