namespace Seldetro.Core.Models.WorkingList.Wrappers
{
    /// <summary>
    /// A chosen group, with the view model that owns the list; the item layout binds the owner's
    /// remove command through ViewModel and passes Group to it.
    /// </summary>
    public class GroupItemWrapper<T>
    {
        public GroupItemWrapper(GroupItem group, T viewModel)
        {
            Group = group;
            ViewModel = viewModel;
        }

        public GroupItem Group { get; }

        public T ViewModel { get; }
    }
}
