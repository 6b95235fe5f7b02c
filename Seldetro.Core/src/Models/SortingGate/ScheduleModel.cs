using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// When a sorting task runs: once on one shift, or repeated on the listed shifts.
    /// </summary>
    public class ScheduleModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ScheduleTypeModel Type { get; set; }

        public int ShiftId { get; set; }

        public List<int> ShiftIds { get; set; }

        public RepeatsForOption RepeatsFor { get; set; }

        public RepeatsEveryOption RepeatsEvery { get; set; }

        public List<int> WeekDays { get; set; }
    }
}
