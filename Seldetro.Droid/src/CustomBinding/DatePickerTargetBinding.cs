/*
 * Holds the binding logic shared by the date and time bindings, so subclasses supply only how to
 * read, write and watch one nullable struct value on the picker. Values from the view model arrive
 * through SetValueImpl. Changes in the control reach the view model through OnValueChanged, which
 * reads the value again with GetValue. Subscribing and the matching removal in Dispose are paired
 * through the _subscribed flag.
 */
using System;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Two-way binding of one value of the picker; the subclass names the value and its change event.
    /// </summary>
    public abstract class DatePickerTargetBinding<TValue> : MvxAndroidTargetBinding
        where TValue : struct
    {
        /// <summary>
        /// Set only when a handler was attached, so Dispose never removes a handler that was never
        /// added.
        /// </summary>
        private bool _subscribed;

        protected DatePickerTargetBinding(CustomDateTimePickerControl target) : base(target)
        {
        }

        /// <summary>
        /// Null when the target is not a CustomDateTimePickerControl; SubscribeToEvents,
        /// OnValueChanged and Dispose all check for that.
        /// </summary>
        protected CustomDateTimePickerControl Control => Target as CustomDateTimePickerControl;

        /// <summary>
        /// Reported as nullable, for example DateTime? for the date binding, because having no
        /// selection is a valid value.
        /// </summary>
        public override Type TargetType => typeof(TValue?);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected abstract TValue? GetValue(CustomDateTimePickerControl control);

        protected abstract void SetValue(CustomDateTimePickerControl control, TValue? value);

        protected abstract void AddChangedHandler(CustomDateTimePickerControl control, EventHandler handler);

        protected abstract void RemoveChangedHandler(CustomDateTimePickerControl control, EventHandler handler);

        public override void SubscribeToEvents()
        {
            var control = Control;
            if (control == null)
            {
                return;
            }

            AddChangedHandler(control, OnValueChanged);
            _subscribed = true;
        }

        protected override void SetValueImpl(object target, object value)
        {
            // Any value that is not a boxed TValue, such as null or another type, becomes null
            // through the as cast, so the control is cleared.
            SetValue((CustomDateTimePickerControl)target, value as TValue?);
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            var control = Control;
            // Reads the value from the control at event time; a vanished control reports null.
            FireValueChanged(control == null ? null : GetValue(control));
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed)
            {
                var control = Control;
                if (control != null)
                {
                    RemoveChangedHandler(control, OnValueChanged);
                }

                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
