/*
 * Fetches working list metadata asynchronously.
 */
using System.Threading.Tasks;
using Seldetro.Core.Models.WorkingList;

namespace Seldetro.Core.Interfaces
{
	public interface IWorkingListService
	{
		Task<WorkingListMetaDataModel> GetMetaData();
	}
}
