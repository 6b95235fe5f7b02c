namespace Seldetro.Core.Interfaces
{
    /// <summary>
    /// Marks a view model that is shown as a dialog.
    /// </summary>
    public interface IDialogViewModel
    {
    }
}
