/*
 * Edits a number through its text. Text parses input into SelectedNumber, which updates
 * DisplayValue and the save flag. SetValue stores the starting number and the callback that
 * receives the number on save or cancel.
 */
using System;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
namespace Seldetro.Core.ViewModels.Properties
{
    [Versioning(ViewModelType.PropertyNumericWrapper, "1.0")]
    public class PropertyNumericWrapper : PropertyWrapperBase
    {
        private double _original;
        private Action<double> _setValue;
        private double _selectedNumber;
        private string _text;

        public override PropertyWrapperType PropertyType => PropertyWrapperType.Numeric;

        public int? MaxLength { get; set; }

        public double SelectedNumber
        {
            get => _selectedNumber;
            set
            {
                SetProperty(ref _selectedNumber, value);
                DisplayValue = _selectedNumber.ToString();
                ValidSaveButton();
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                // Input longer than MaxLength is dropped and _text is kept, but the change notice
                // still fires so the view shows the kept text. Unparseable input such as "12a"
                // clears the text and sets the number to 0.
                if (MaxLength == null || value.Length <= MaxLength)
                {
                    if (double.TryParse(value, out var number))
                    {
                        _text = value;
                        SelectedNumber = number;
                    }
                    else
                    {
                        _text = string.Empty;
                        SelectedNumber = 0;
                    }
                }

                RaisePropertyChanged(nameof(Text));
            }
        }

        public void SetValue(double value, Action<double> setValue)
        {
            _original = value;
            Text = value.ToString();
            _setValue = setValue;
            // The callback is called at once with the starting value, before any edit.
            _setValue?.Invoke(_original);
        }

        protected override void OnSaveCommand()
        {
            _setValue?.Invoke(SelectedNumber);
            base.OnSaveCommand();
        }

        protected override void OnCancelCommand()
        {
            Text = _original.ToString();
            SelectedNumber = _original;
            _setValue?.Invoke(_original);
            base.OnCancelCommand();
        }

        protected override void ValidSaveButton()
        {
            // Compares string forms: an original of 2 and typed "2.0" both give "2", so save stays
            // off.
            IsSaveEnabled = _original.ToString() != SelectedNumber.ToString();
        }
    }
}
