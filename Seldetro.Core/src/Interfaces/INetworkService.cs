/*
 * Reports connectivity and keeps IErrorConsumer registrations for network errors.
 */
namespace Seldetro.Core.Interfaces
{
	public interface INetworkService
	{
		bool IsConnected { get; }

		void RegisterForError(IErrorConsumer errorConsumer);

		void UnregisterForError(IErrorConsumer consumer);
	}
}
