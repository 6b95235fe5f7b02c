/*
 * Requires a get-only title for a working list view.
 */
namespace Seldetro.Core.ViewModels.WorkingList.Interfaces
{
   public interface IWorkingListViewModel
   {
       string ViewTitle { get; }
   }
}
