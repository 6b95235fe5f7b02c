/*
 * Bindable list row that can expand. It holds display texts and icons, an Item value, an expand
 * toggle, and a click command that forwards the current Item to an async delegate fixed at
 * construction. Every property notifies on change. Both commands are created on first read and
 * then cached.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Wrappers
{
    public class ExpendableListItemWrapper<T> : MvxNotifyPropertyChanged, IExpandableItem
    {
        private T _item;
        private string _externalTitle;
        private string _leftIcon;
        private bool _isExpended;
        private bool _canExpand;
        private string _shortText;
        private string _longText;
        private string _buttonIcon;
        private string _name;
        private ICommand _itemClick;
        private ICommand _itemExpandCommand;

        public ExpendableListItemWrapper(Func<T, Task> clickCommand)
        {
            ClickFunc = clickCommand;
        }

        public Func<T, Task> ClickFunc { get; }

        public T Item { get => _item; set => SetProperty(ref _item, value); }

        public string ExternalTitle { get => _externalTitle; set => SetProperty(ref _externalTitle, value); }

        public string LeftIcon { get => _leftIcon; set => SetProperty(ref _leftIcon, value); }

        /// <summary>
        /// ExpandCommand flips this flag without checking CanExpand, so the two flags are
        /// independent.
        /// </summary>
        public bool IsExpended { get => _isExpended; set => SetProperty(ref _isExpended, value); }

        public bool CanExpand { get => _canExpand; set => SetProperty(ref _canExpand, value); }

        public string ShortText { get => _shortText; set => SetProperty(ref _shortText, value); }

        public string LongText { get => _longText; set => SetProperty(ref _longText, value); }

        public string ButtonIcon { get => _buttonIcon; set => SetProperty(ref _buttonIcon, value); }
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        /// <summary>
        /// Item is read at click time, so replacing Item later changes what the delegate receives.
        /// </summary>
        public ICommand ItemClick => _itemClick ?? (_itemClick = new MvxAsyncCommand(OnItemClick));

        public ICommand ExpandCommand => _itemExpandCommand ?? (_itemExpandCommand = new MvxCommand(() => IsExpended = !IsExpended));

        private async Task OnItemClick()
        {
            // A null delegate makes the click finish without doing anything.
            if (ClickFunc != null)
                await ClickFunc.Invoke(Item);
        }
    }
}
