using System;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Two-way binding of the picker's selected date ("SelectedDate").
    /// </summary>
    public class DatePickerDateTargetBinding : MvxAndroidTargetBinding
    {
        private bool _subscribed;

        public DatePickerDateTargetBinding(CustomDateTimePickerControl target) : base(target)
        {
        }

        protected CustomDateTimePickerControl Control => Target as CustomDateTimePickerControl;

        public override Type TargetType => typeof(DateTime?);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override void SubscribeToEvents()
        {
            var control = Control;
            if (control == null)
            {
                return;
            }

            control.SelectedDateChanged += OnSelectedDateChanged;
            _subscribed = true;
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((CustomDateTimePickerControl)target).SelectedDate = value as DateTime?;
        }

        private void OnSelectedDateChanged(object sender, EventArgs e)
        {
            FireValueChanged(Control?.SelectedDate);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed)
            {
                var control = Control;
                if (control != null)
                {
                    control.SelectedDateChanged -= OnSelectedDateChanged;
                }

                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
