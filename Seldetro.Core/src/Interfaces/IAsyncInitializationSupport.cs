using System.Threading.Tasks;

namespace Seldetro.Core.Interfaces
{
	/// <summary>
	/// General Purpose Interface for asynchronous initialization
	/// </summary>
	public interface IAsyncInitializationSupport
	{
		/// <summary>
		/// Can be any long running task : web service calls, db searches, etc..
		/// </summary>
		Task AsyncInitializer { get; }
	}
}
