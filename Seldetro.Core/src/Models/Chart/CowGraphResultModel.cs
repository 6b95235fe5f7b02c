/*
 * Chart response for one cow: the inherited series plus its event markers.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Chart
{
    public class CowGraphResultModel : GraphResultModel
    {
        public List<CowEventGraphModel> EventsSeries { get; set; }
    }
}
