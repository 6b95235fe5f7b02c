using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.WorkingList;
using MvvmCross;

namespace Seldetro.Core.Helpers
{
    public static class WandActionHelper
    {
        /// <summary>
        /// Fetches the animals of a wand working list; null when the call fails or brings no data,
        /// so the caller keeps what it had.
        /// </summary>
        public static async Task<List<WorkingListAnimalData>> GetWorkingListItems(int workingListId)
        {
            var result = await Mvx.IoCProvider.Resolve<IDataService>().GetWorkingListResults(workingListId);
            if (!result.SucessWithData)
            {
                return null;
            }

            return result.Data.Animals;
        }
    }
}
