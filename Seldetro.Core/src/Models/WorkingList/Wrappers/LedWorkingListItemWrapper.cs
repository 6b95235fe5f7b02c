/*
 * Wraps one LED task with the bindable state and commands of a list row. Each command hands the
 * wrapped task to a callback from the owner: select and toggle are awaited asynchronously, and
 * remove runs synchronously.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.WorkingList.Wrappers
{
    /// <summary>
    /// One row of the LED task list. The toggle flips the task's IsActive and then hands the task
    /// to the owner, which sends the new state.
    /// </summary>
    public class LedWorkingListItemWrapper<T> : MvxNotifyPropertyChanged where T : LedWorkingListModel
    {
        private readonly Func<T, Task> _onToggle;
        private readonly Func<T, Task> _onSelected;
        private readonly Action<T> _onRemove;
        /// <summary>
        /// Both visibility flags start false until the owner sets them.
        /// </summary>
        private bool _isToggleVisible;
        private bool _isDeleteItemVisibleInListItem;
        private ICommand _toggleCommand;
        private ICommand _selectCommand;
        private ICommand _removeCommand;

        public LedWorkingListItemWrapper(T item, Func<T, Task> onToggle, Func<T, Task> onSelected, Action<T> onRemove)
        {
            Item = item;
            _onToggle = onToggle;
            _onSelected = onSelected;
            _onRemove = onRemove;
        }

        public T Item { get; }

        public bool IsToggleVisible
        {
            get => _isToggleVisible;
            set => SetProperty(ref _isToggleVisible, value);
        }

        public bool IsDeleteItemVisibleInListItem
        {
            get => _isDeleteItemVisibleInListItem;
            set => SetProperty(ref _isDeleteItemVisibleInListItem, value);
        }

        /// <summary>
        /// Each command is created on first access and reused afterwards.
        /// </summary>
        public ICommand ToggleCommand => _toggleCommand ?? (_toggleCommand = new MvxAsyncCommand(OnToggle));

        public ICommand SelectCommand => _selectCommand ?? (_selectCommand = new MvxAsyncCommand(() => _onSelected(Item)));

        public ICommand RemoveCommand => _removeCommand ?? (_removeCommand = new MvxCommand(() => _onRemove(Item)));

        private Task OnToggle()
        {
            // IsActive is flipped before the callback runs, so the owner receives the task already
            // in its new state; for example, an active task arrives with IsActive false.
            Item.IsActive = !Item.IsActive;
            return _onToggle(Item);
        }
    }
}
