/*
 * Receives working list items to add or edit, one WorkingListItemModel at a time.
 */
namespace Seldetro.Core.Interfaces
{
    using Seldetro.Core.Models.WorkingList;

    public interface IWorkingListAddClient
    {
        void AddItem(WorkingListItemModel workingListItem);

        void EditItem(WorkingListItemModel workingListItem);
    }
}
