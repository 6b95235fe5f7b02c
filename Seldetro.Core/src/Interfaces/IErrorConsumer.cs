/*
 * Supplies an async callback for network errors and is registered through
 * INetworkService.RegisterForError.
 */
using System;
using System.Threading.Tasks;

namespace Seldetro.Core.Interfaces
{
	public interface IErrorConsumer
	{
		Func<Task> NetWorkErrorTask { get; }
	}
}
