using System.Collections.Generic;
using Seldetro.Core.Models.WorkingList;

namespace Seldetro.Core.Models.LedLightning.API
{
    /// <summary>
    /// The LED lighting report as the server sends it: the animals whose LEDs are lit.
    /// </summary>
    public class LedReportApiModel
    {
        public List<WorkingListAnimalData> Animals { get; set; }
    }
}
