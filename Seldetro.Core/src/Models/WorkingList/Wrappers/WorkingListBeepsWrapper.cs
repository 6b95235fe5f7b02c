using System;
using System.Windows.Input;
using MvvmCross.Commands;

namespace Seldetro.Core.Models.WorkingList.Wrappers
{
    /// <summary>
    /// A beep item with its click action; a click hands the item to the action.
    /// </summary>
    public class WorkingListBeepsWrapper
    {
        private readonly Action<WorkingListBeepItem> _onItemClicked;
        private ICommand _itemClickCommand;

        public WorkingListBeepsWrapper(WorkingListBeepItem item, Action<WorkingListBeepItem> onItemClicked)
        {
            Item = item;
            _onItemClicked = onItemClicked;
        }

        public WorkingListBeepItem Item { get; }

        public ICommand ItemClickCommand => _itemClickCommand ?? (_itemClickCommand = new MvxCommand(() => _onItemClicked(Item)));
    }
}
