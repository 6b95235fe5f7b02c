/*
 * Edits a property by picking one entry from a fixed list of SelectItemModel<T>. SetList fills the
 * list, sets the current entry and records it as the original. Each SelectedItem change shows the
 * entry's caption and re-checks whether the selection differs from the original. Save and cancel
 * pass the chosen or original model to the callback.
 */
using System;
using System.Collections.Generic;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
namespace Seldetro.Core.ViewModels.Properties
{
    [Versioning(ViewModelType.PropertySelectWrapper, "1.0")]
    public class PropertySelectWrapper<T> : PropertyWrapperBase
    {
        private Action<T> _setValue;
        private List<SelectItemModel<T>> _itemsSource;
        private SelectItemModel<T> _selectedItem;
        protected SelectItemModel<T> _originalSeletedItem;

        public override PropertyWrapperType PropertyType => PropertyWrapperType.Select;

        public List<SelectItemModel<T>> ItemsSource
        {
            get => _itemsSource;
            set => SetProperty(ref _itemsSource, value);
        }

        public SelectItemModel<T> SelectedItem
        {
            get => _selectedItem;
            set
            {
                SetProperty(ref _selectedItem, value);
                DisplayValue = _selectedItem?.Caption;
                ValidSaveButton();
            }
        }

        public void SetValue(string value)
        {
            DisplayValue = value;
        }

        public void SetList(List<SelectItemModel<T>> itemsSource, SelectItemModel<T> selectedItem, Action<T> setValue)
        {
            ItemsSource = itemsSource;
            // SelectedItem is set before the original is recorded, so the check it triggers
            // compares against the previous original. The explicit ValidSaveButton call below
            // gives the correct flag.
            SelectedItem = selectedItem;
            _setValue = setValue;
            _originalSeletedItem = selectedItem;
            ValidSaveButton();
        }


        protected override void OnSaveCommand()
        {
            // A null selection calls no callback, so save cannot clear the value.
            if (SelectedItem != null)
                _setValue?.Invoke(SelectedItem.Model);
            base.OnSaveCommand();
        }

        protected override void OnCancelCommand()
        {
            // The setter also resets DisplayValue and turns save off. A null original reports
            // nothing to the callback.
            SelectedItem = _originalSeletedItem;
            if (_originalSeletedItem != null)
                _setValue?.Invoke(_originalSeletedItem.Model);
            base.OnCancelCommand();
        }

        protected override void ValidSaveButton()
        {
            IsSaveEnabled = (_originalSeletedItem != SelectedItem);
        }

        public override void Dispose()
        {
            base.Dispose();
            ItemsSource = null;
            _originalSeletedItem = null;
        }
    }
}
