/*
 * Wraps HTTP verbs as generic async calls that are described by ApiData and return WebResult<T>.
 * Verbs that send data also take a payload of type TSend, and optional args dictionaries and path
 * strings extend the target.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.Interfaces
{
	public interface IHttpService
	{
		Task<WebResult<T>> GetAsync<T>(ApiData apiData, System.Collections.Generic.Dictionary<string, string> args = null, string itemKey = null);

		Task<WebResult<T>> PostAsync<TSend, T>(ApiData apiData, TSend objectToSend, string path = null);

		Task<WebResult<T>> PostIMSAsync<TSend, T>(ApiData apiData, TSend objectToSend, string path = null);

		Task<WebResult<T>> PutAsync<TSend, T>(ApiData apiData, TSend objectToSend = default(TSend), System.Collections.Generic.Dictionary<string, string> args = null, string path = null);

		Task<WebResult<T>> DeleteAsync<T>(ApiData apiData, string path = null);

		Task<WebResult<T>> DeleteAsync<TSend, T>(ApiData apiData, TSend objectToSend, string path = null);
	}
}
