using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Newtonsoft.Json.Linq;

namespace Seldetro.Core.Models.WorkingList.ApiModels
{
    /// <summary>
    /// The LED task list as the server sends it; each task is read as the kind its Type names.
    /// </summary>
    public class LedWorkingListResult
    {
        public List<JObject> Result { get; set; }

        public Task<List<LedWorkingListApiModel>> GetLedWorkingListAsync()
        {
            return Task.Run(() => (Result ?? new List<JObject>()).Select(ToApiModel).ToList());
        }

        private static LedWorkingListApiModel ToApiModel(JObject task)
        {
            if (task.ToObject<LedWorkingListApiModel>().Type == LedTaskType.ByAnimals)
            {
                return task.ToObject<LedWorkingListApiByAnimalsModel>();
            }

            return task.ToObject<LedWorkingListApiByGroupsModel>();
        }
    }
}
