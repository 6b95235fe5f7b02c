/*
 * An editable text property that keeps the original value beside the edited text. Each change of
 * Text is mirrored into DisplayValue and enables saving only when the text differs from the
 * original. Saving pushes the text to the callback given to SetValue, and cancelling restores the
 * original and pushes that instead.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using System;
using Seldetro.Core.IProviders;
using MvvmCross;

namespace Seldetro.Core.ViewModels.Properties
{
    [Versioning(ViewModelType.PropertyTextWrapper, "1.0")]
    public class PropertyTextWrapper : PropertyWrapperBase
    {    
		
        private string _originalValue;
        private Action<string> _setValue;
        private string _text;

        public int? MaxLength { get; set; }
        public override PropertyWrapperType PropertyType => PropertyWrapperType.Text;
        
        public string Text
        {
            get => _text;
            set
            {
                // A value longer than MaxLength is dropped and the previous text kept;
                // notification, display update and save check still run. For example, with
                // MaxLength 3, "abc" stays when "abcd" is set.
                if (!MaxLength.HasValue || value.Length <= MaxLength)
                {
                    _text = value;
                }

                RaisePropertyChanged(() => Text);

                DisplayValue = _text;

                ValidSaveButton();
            }
        }


        public void SetValue(string value, Action<string> setValue)
        {
            _setValue = setValue;
            // The original is stored before Text is set, so the save check compares against it and
            // starts disabled.
            _originalValue = value;
            Text = _originalValue;
        }
        
        public void UpdateOrignal(string value)
        {
            _originalValue = value;
            Text = value;
            DisplayValue = value;
        }

        public override void Dispose()
        {
            base.Dispose();
            _setValue = null;
        }

        protected override void OnSaveCommand()
        {
            // The callback runs before the base SaveAction.
            _setValue?.Invoke(Text);
            base.OnSaveCommand();
        }

        protected override void ValidSaveButton()
        {
            IsSaveEnabled = _originalValue != _text;
        }

        protected override void OnCancelCommand()
        {
            // Restoring the text disables saving again through the Text setter.
            Text = _originalValue;
            _setValue?.Invoke(_originalValue);
            base.OnCancelCommand();
        }

    }
}
