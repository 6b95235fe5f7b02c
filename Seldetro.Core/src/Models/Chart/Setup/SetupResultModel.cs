/*
 * Result of a chart setup operation: a success flag, a graph id, and a failures list that starts
 * empty rather than null.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Chart.Setup
{
    public class SetupResultModel
    {
        public bool Succeeded { get; set; }
        public List<SetupErrorModel> Failures { get; set; }
        public int GraphId { get; set; }

        public SetupResultModel()
        {
            Failures = new List<SetupErrorModel>();
        }
    }
}
