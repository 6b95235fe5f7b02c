using System.Collections.Generic;

namespace Seldetro.Core.Models.Chart
{
    /// <summary>
    /// Chart response for a group: the inherited series plus its routine event markers.
    /// </summary>
    public class GroupGraphResultModel : GraphResultModel
    {
        public List<GroupEventGraphModel> EventsSeries { get; set; }
    }
}
