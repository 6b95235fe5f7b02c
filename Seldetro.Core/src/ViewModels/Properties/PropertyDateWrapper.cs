/*
 * Edits a nullable date for a property editor. SetValue records the starting date and the
 * write-back callback, and each change to SelectedDate refreshes the formatted DisplayValue and
 * the save flag. The OnSaveCommand and OnCancelCommand overrides hand either the chosen date or
 * the starting date to that callback. MaxDate and MinDate only hold bounds set through
 * SetMaxMinDate, for binding.
 */
using MvvmCross;
using System;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
namespace Seldetro.Core.ViewModels.Properties
{
    [Versioning(ViewModelType.PropertyDateWrapper, "1.0")]
    public class PropertyDateWrapper : PropertyWrapperBase
    {
        /// <summary>
        /// Callback that writes the date back to its owner. It stays null until SetValue runs, and
        /// save and cancel then only call the base logic.
        /// </summary>
        private Action<DateTime?> _setValue;
        /// <summary>
        /// Set only when SetValue receives a date. While it is null, any chosen date enables save.
        /// </summary>
        private DateTime? _original;
        private DateTime? _maxDate;
        private DateTime? _minDate;
        private DateTime? _selectedDate;

        public override PropertyWrapperType PropertyType => PropertyWrapperType.DateTime;

        public DateTime? MaxDate
        {
            get => _maxDate;
            set => SetProperty(ref _maxDate, value);
        }

        public DateTime? MinDate
        {
            get => _minDate;
            set => SetProperty(ref _minDate, value);
        }

        public DateTime? SelectedDate
        {
            get => _selectedDate;
            set
            {
                SetProperty(ref _selectedDate, value);
                SetDisplayValue();
                ValidSaveButton();
            }
        }

        private void SetDisplayValue()
        {
            if (_selectedDate.HasValue)
                DisplayValue = Mvx.IoCProvider.Resolve<IProviders.IDateTimeProvider>().GetDateFormatted(_selectedDate.Value);
            else
                DisplayValue = string.Empty;
        }

        public void SetMaxMinDate(DateTime? maxDate, DateTime? minDate)
        {
            MaxDate = maxDate;
            MinDate = minDate;
        }

        /// <summary>
        /// A null value leaves _original and SelectedDate unchanged, so only DisplayValue is
        /// refreshed.
        /// </summary>
        public void SetValue(DateTime? value, Action<DateTime?> setValue)
        {
            _setValue = setValue;
            if (value.HasValue)
            {
                _original = value;
                SelectedDate = _original;
            }

            SetDisplayValue();
        }

        protected override void OnSaveCommand()
        {
            _setValue?.Invoke(SelectedDate);
            base.OnSaveCommand();
        }

        protected override void OnCancelCommand()
        {
            SelectedDate = _original;
            _setValue?.Invoke(_original);
            base.OnCancelCommand();
        }

        /// <summary>
        /// Compares calendar days only: the same day at 10:00 and at 18:00 keeps save off. A
        /// cleared selection also turns save off.
        /// </summary>
        protected override void ValidSaveButton()
        {
            if (_selectedDate.HasValue && !_original.HasValue)
            {
                IsSaveEnabled = true;
                return;
            }
            else if (_selectedDate.HasValue && _original.HasValue)
            {
                IsSaveEnabled = _selectedDate.Value.Date != _original.Value.Date;
                return;
            }
            IsSaveEnabled = false;
        }
    }
}
