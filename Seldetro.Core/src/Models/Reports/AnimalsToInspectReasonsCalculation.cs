/*
 * Holds a parsed reasons payload for an animals-to-inspect report cell.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Reports
{
    public class AnimalsToInspectReasonsCalculation
    {
        public string MostImportantReport { get; set; }

        public List<object> RestOfReports { get; set; }
    }
}
