using System.Collections.Generic;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// The shifts a sorting report can be shown for.
    /// </summary>
    public class ShiftsHistoryModel
    {
        public List<ShiftHistoryModel> Shifts { get; set; }
    }
}
