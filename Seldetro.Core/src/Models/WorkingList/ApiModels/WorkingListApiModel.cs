using System.Collections.Generic;
using Seldetro.Core.Models.Cows;

namespace Seldetro.Core.Models.WorkingList.ApiModels
{
    /// <summary>
    /// A wand working list; NumberOfBeeps is how often the wand beeps for an animal in the list.
    /// The list holds the animals added one by one and those of the chosen reports.
    /// </summary>
    public class WorkingListApiModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int NumberOfBeeps { get; set; }

        public List<LightAnimalModel> Animals { get; set; }

        public List<WorkingListReportApiModel> Reports { get; set; }
    }
}
