
/*
 * Exposes a settable current dialog view model for a view model.
 */
namespace Seldetro.Core.Interfaces
{
	public interface IViewModelWithDialog
	{
		IDialogViewModel CurrentDialogViewModel { get; set; }
	}
}
