/*
 * Edits a property through an autocomplete search model. One SetList overload saves the selected
 * item's model through an Action<T> and follows SelectedItemChanged. The other saves the shown
 * text through an Action<string> and follows TextChanged, so an empty result is allowed. Each
 * overload removes both handlers before adding its own, so repeated calls don't stack
 * subscriptions. Each also records the starting selection, which cancel restores and the save
 * checks compare against. Dispose unhooks the handlers and disposes the search model.
 */
using System;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
namespace Seldetro.Core.ViewModels.Properties
{
    [Versioning(ViewModelType.PropertySearchWrapper, "1.0")]
    public class PropertySearchWrapper<T> : PropertyWrapperBase where T : class
    {
        /// <summary>
        /// True only after the string overload of SetList. It chooses which callback OnSaveCommand
        /// uses.
        /// </summary>
        private bool _allowEmptySeletion;
        private Action<T> _setValue;
        private Action<string> _setValueString;
        /// <summary>
        /// Optional test of the selected model. When it is null, ValidSaveButton leaves
        /// IsSaveEnabled as it is.
        /// </summary>
        private Predicate<T> _comparer;
        private AutoCompleteSearchModel<T> _search;
        private SelectItemModel<T> _originalSelectedItem;

        public AutoCompleteSearchModel<T> Search
        {
            get => _search;
            set => SetProperty(ref _search, value);
        }

        public void SetList(AutoCompleteSearchModel<T> search, Action<T> setValue, Predicate<T> comparer = null)
        {
            _allowEmptySeletion = false;
            _setValue = setValue;
            Search = search;
            _comparer = comparer;
            Search.SelectedItemChanged -= Search_SelectedItemChanged;
            Search.SelectedItemChanged += Search_SelectedItemChanged;
            Search.TextChanged -= Search_TextChange;

            _originalSelectedItem = search.SelectedItem;

            ValidSaveButton();
        }

        public void SetList(AutoCompleteSearchModel<T> search, Action<string> setValue, Predicate<T> comparer = null)
        {
            _allowEmptySeletion = true;
            _setValueString = setValue;
            Search = search;
            _comparer = comparer;

            Search.SelectedItemChanged -= Search_SelectedItemChanged;
            Search.TextChanged -= Search_TextChange;
            Search.TextChanged += Search_TextChange;

            _originalSelectedItem = search.SelectedItem;

            ValidSaveButton();
        }

        public void SetValue(string value)
        {
            // Empty text becomes null, so it equals a null original caption and keeps save off.
            DisplayValue = value == string.Empty
                ? null
                : value;
        }

        private void Search_TextChange(string text)
        {
            SetValue(text);
            IsSaveEnabled = (_originalSelectedItem?.Caption != DisplayValue);
        }

        private void Search_SelectedItemChanged(SelectItemModel<T> item)
        {
            DisplayValue = Search.Text ?? String.Empty;
            // Save needs a change from the original and either a chosen item or empty text. For
            // example, no item with text "ab" left in the box gives (false || false), so save is
            // off.
            IsSaveEnabled = ((DisplayValue == string.Empty || item != null) && item != _originalSelectedItem);
        }

        public override PropertyWrapperType PropertyType => PropertyWrapperType.Search;


        protected override void OnCancelCommand()
        {
            if (Search == null)
                return;

            // Reselects the original model and reports it to the callback. With no original, null
            // is reselected and reported.
            Search.SelectModel(_originalSelectedItem?.Model);
            DisplayValue = _originalSelectedItem?.Caption;
            _setValue?.Invoke(_originalSelectedItem?.Model);
            base.OnCancelCommand();
        }

        protected override void ValidSaveButton()
        {
            if (_comparer != null)
                IsSaveEnabled = _comparer(_search?.SelectedItem?.Model);
        }

        protected override void OnSaveCommand()
        {
            // String mode saves DisplayValue, which is null for empty text. Item mode saves the
            // selected model, or null if nothing is selected.
            if (_allowEmptySeletion)
                _setValueString?.Invoke(DisplayValue);
            else
                _setValue?.Invoke(Search.SelectedItem?.Model);

            base.OnSaveCommand();
        }

        public override void Dispose()
        {
            base.Dispose();
            if (Search != null)
            {
                Search.SelectedItemChanged -= Search_SelectedItemChanged;
                Search.TextChanged -= Search_TextChange;
                Search.Dispose();
                Search = null;
            }

            _setValue = null;
            _comparer = null;
        }
    }
}
