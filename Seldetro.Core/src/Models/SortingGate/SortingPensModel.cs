using System.Collections.Generic;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// The pens of the sorting gate.
    /// </summary>
    public class SortingPensModel
    {
        public List<SortingPenModel> SortingPens { get; set; }
    }
}
