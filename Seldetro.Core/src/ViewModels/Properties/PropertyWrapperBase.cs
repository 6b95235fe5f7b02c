/*
 * Base for editable property rows tied to an animal detail. It holds title, hint and display
 * value, creates save and cancel commands on first access, and leaves the save-enable rule to
 * subclasses through ValidSaveButton. Save invokes SaveAction with the wrapper itself, and cancel
 * hides the keyboard through the application provider. Dispose clears SaveAction.
 */
using System;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using MvvmCross.Commands;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.IProviders;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Details;
using MvvmCross;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Properties
{
    [Versioning(ViewModelType.PropertyWrapperBase, "1.0")]
    public abstract class PropertyWrapperBase : MvxNotifyPropertyChanged, IDisposable
    {
        private string _hint;
        private string _dispalyTitle;
        private string _displayValue;
        private ICommand _cancelCommand;
        private ICommand _saveCommand;
        private bool _isSaveEnabled;
        private bool _hideSaveButton;
        private bool _isEditable;

        public abstract PropertyWrapperType PropertyType { get; }
        public AnimalDetailModel Detail { get; set; }
        public string Key { get; set; }
        public NumericType IsNumeric { get; set; }


        public string Hint
        {
            get => _hint;
            // Takes a translation key and stores its translation. A null or empty key is ignored,
            // keeping the previous hint, and no change notification is raised.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _hint = GetTranslation(value);
                }
            }
        }

        private string GetTranslation(string key)
        {
            return TextSourceValueConverter.Instance.GetTranslation(key);
        }



        /// <summary>
        /// Sets the title from a key translated through the shared converter.
        /// </summary>
        public void SetTitleKey(string key)
        {
            DisplayTitle = GetTranslation(key);
        }

        public string DisplayTitle
        {
            get => _dispalyTitle;
            set => SetProperty(ref _dispalyTitle, value);
        }

        public string DisplayValue
        {
            get => _displayValue;
            set => SetProperty(ref _displayValue, value);
        }

        /// <summary>
        /// Both commands are created on first read and cached.
        /// </summary>
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new MvxCommand(OnCancelCommand));
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new MvxCommand(OnSaveCommand));

        public bool IsSaveEnabled
        {
            get => _isSaveEnabled;
            set => SetProperty(ref _isSaveEnabled, value);
        }

        public bool HideSaveButton
        {
            get => _hideSaveButton;
            set => SetProperty(ref _hideSaveButton, value);
        }

        public bool IsEditable
        {
            get => _isEditable;
            set => SetProperty(ref _isEditable, value);
        }

        public Action<PropertyWrapperBase> SaveAction { get; set; }

        /// <summary>
        /// Subclasses set IsSaveEnabled here from their own state.
        /// </summary>
        protected abstract  void ValidSaveButton();


        protected virtual void OnSaveCommand()
        {
             SaveAction?.Invoke(this);
        }

        protected virtual void OnCancelCommand()
        {
            // Overrides call this after their own cancel steps so the keyboard is still hidden.
            Mvx.IoCProvider.Resolve<IApplicationProvider>().HideKeyBoard();
        }

        /// <summary>
        /// Overrides call base so SaveAction is also cleared.
        /// </summary>
        public virtual void Dispose()
        {
            SaveAction = null;
        }

    }
}
