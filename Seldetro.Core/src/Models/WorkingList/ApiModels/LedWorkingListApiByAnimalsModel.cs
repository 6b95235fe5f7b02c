using System;
using System.Collections.Generic;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Cows;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.WorkingList.ApiModels
{
    /// <summary>
    /// A named LED task for chosen animals that starts on StartDate and repeats for RepeatDays
    /// days.
    /// </summary>
    public class LedWorkingListApiByAnimalsModel : LedWorkingListApiModel
    {
        public LedWorkingListApiByAnimalsModel()
        {
            Type = LedTaskType.ByAnimals;
        }

        public string Name { get; set; }

        public List<LightAnimalModel> Animals { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? StartDate { get; set; }

        public int RepeatDays { get; set; }
    }
}
