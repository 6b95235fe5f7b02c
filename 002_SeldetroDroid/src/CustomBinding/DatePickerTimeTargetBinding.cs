using System;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Two-way binding of the picker's selected time ("SelectedTime").
    /// </summary>
    public class DatePickerTimeTargetBinding : MvxAndroidTargetBinding
    {
        private bool _subscribed;

        public DatePickerTimeTargetBinding(CustomDateTimePickerControl target) : base(target)
        {
        }

        protected CustomDateTimePickerControl Control => Target as CustomDateTimePickerControl;

        public override Type TargetType => typeof(TimeSpan?);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override void SubscribeToEvents()
        {
            var control = Control;
            if (control == null)
            {
                return;
            }

            control.SelectedTimeChanged += OnSelectedTimeChanged;
            _subscribed = true;
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((CustomDateTimePickerControl)target).SelectedTime = value as TimeSpan?;
        }

        private void OnSelectedTimeChanged(object sender, EventArgs e)
        {
            FireValueChanged(Control?.SelectedTime);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed)
            {
                var control = Control;
                if (control != null)
                {
                    control.SelectedTimeChanged -= OnSelectedTimeChanged;
                }

                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
