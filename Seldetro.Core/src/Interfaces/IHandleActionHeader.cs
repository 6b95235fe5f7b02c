/*
 * A header contract with an error message plus close and apply commands.
 */
using System.Windows.Input;

namespace Seldetro.Core.Interfaces
{
	public interface IHandleActionHeader
	{
		string ErrorMessage { get; set; }

		ICommand CloseCommand { get; }

		ICommand ApplyCommand { get; }
	}
}
