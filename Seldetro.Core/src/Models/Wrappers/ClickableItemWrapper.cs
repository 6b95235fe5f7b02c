/*
 * Pairs an item with a click callback through a lazily built, cached command that passes the item
 * to the callback. A null callback makes a click do nothing.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;

namespace Seldetro.Core.Models.Wrappers
{
    public class ClickableItemWrapper<T>
    {
        private ICommand _clickCommand;
        private readonly Action<T> _onClickAction;
        public T Item { get; }
        public ICommand ClickCommand => _clickCommand ?? (_clickCommand = new MvxCommand(OnClick));

        public ClickableItemWrapper(T item, Action<T> onClickAction)
        {
            Item = item;
            _onClickAction = onClickAction;
        }

        private void OnClick() => _onClickAction?.Invoke(Item);
    }
}
