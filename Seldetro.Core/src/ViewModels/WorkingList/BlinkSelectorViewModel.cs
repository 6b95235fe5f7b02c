/*
 * Holds a fast or slow blink choice, starting as slow, exposed as two booleans, an enum and a
 * command. The flags are kept mutually exclusive because setting either one to true sets the other
 * to false through its property setter. BlinkTypeChanged is raised from the IsBlinkSlow setter,
 * and that setter also runs when fast is chosen, since choosing fast sets slow to false.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using MvvmCross.Commands;
using System;
using System.Windows.Input;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.WorkingList
{
    [Versioning(ViewModelType.BlinkSelectorViewModel, "1.0")]
    public class BlinkSelectorViewModel : MvxNotifyPropertyChanged
    {
        private bool _isBlinkFast;
        private bool _isBlinkSlow;
        private ICommand _selectCommand;

        public event EventHandler BlinkTypeChanged;

        public BlinkSelectorViewModel()
        {
            // Sets the initial choice to slow; the change event fires here before anyone can have
            // subscribed.
            IsBlinkSlow = true;
        }

        public BlinkType BlinkType
        {
            get
            {
                // Derived only from the fast flag, so it reads Slow whenever fast is false.
                return this.IsBlinkFast ? BlinkType.Fast : BlinkType.Slow;
            }

            set
            {
                switch (value)
                {
                    case BlinkType.Fast:
                        this.IsBlinkFast = true;
                        break;
                    case BlinkType.Slow:
                        this.IsBlinkSlow = true;
                        break;
                    // Other enum values leave both flags unchanged.
                    default:
                        break;
                }
            }
        }

        public bool IsBlinkFast
        {
            get
            {
                return this._isBlinkFast;
            }

            set
            {
                if (value)
                    this.IsBlinkSlow = false;

                SetProperty(ref this._isBlinkFast, value);
            }
        }

        public bool IsBlinkSlow
        {
            get
            {
                return this._isBlinkSlow;
            }

            set
            {
                if (value)
                    this.IsBlinkFast = false;

                SetProperty(ref this._isBlinkSlow, value);
                // Raised on every set of this property, including indirect ones from IsBlinkFast,
                // even when the value did not change.
                this.BlinkTypeChanged?.Invoke(this, null);
            }
        }

        public ICommand SelectCommand
        {
            get
            {
                // The bool parameter chooses the mode: true selects fast and false selects slow.
                this._selectCommand = this._selectCommand ?? new MvxCommand<bool>(blinkFastSelected =>
                {
                    if (blinkFastSelected)
                        this.IsBlinkFast = true;
                    else
                        this.IsBlinkSlow = true;
                });

                return this._selectCommand;
            }
        }
    }
}
