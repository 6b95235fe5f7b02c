using System.Collections.Generic;

namespace Seldetro.Core.Models.WorkingList.ApiModels
{
    /// <summary>
    /// The animals of one wand working list, as the wand reader matches scanned tags against them.
    /// </summary>
    public class WorkingListResultsApiModel
    {
        public List<WorkingListAnimalData> Animals { get; set; }
    }
}
