// Replacement of MvvmCross's Android platform (binding: target binding base that guards against echoes), written from Seldetro's callers.
using System;

namespace MvvmCross.Binding.Bindings.Target
{
    /// <summary>
    /// While a value is being put into the view, changes the view reports are not sent back to the source,
    /// and while a view change is being sent to the source, the source's echo is not put back into the view.
    /// </summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        private bool _isUpdatingSource;
        private bool _isUpdatingTarget;

        protected MvxConvertingTargetBinding(object target)
            : base(target)
        {
        }

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null || _isUpdatingSource || ShouldSkipSetValueForViewSpecificReasons(target, value))
                return;

            try
            {
                _isUpdatingTarget = true;
                SetValueImpl(target, value);
            }
            finally
            {
                _isUpdatingTarget = false;
            }
        }

        protected bool IsUpdatingTarget => _isUpdatingTarget;

        protected virtual bool ShouldSkipSetValueForViewSpecificReasons(object target, object value)
        {
            return false;
        }

        protected abstract void SetValueImpl(object target, object value);

        protected override void FireValueChanged(object newValue)
        {
            if (_isUpdatingTarget)
                return;

            try
            {
                _isUpdatingSource = true;
                base.FireValueChanged(newValue);
            }
            finally
            {
                _isUpdatingSource = false;
            }
        }
    }

    public abstract class MvxConvertingTargetBinding<TTarget, TValue> : MvxConvertingTargetBinding
        where TTarget : class
    {
        protected MvxConvertingTargetBinding(TTarget target)
            : base(target)
        {
        }

        protected new TTarget Target => base.Target as TTarget;

        public override Type TargetType => typeof(TValue);

        protected sealed override void SetValueImpl(object target, object value)
        {
            SetValueImpl((TTarget)target, value == null ? default(TValue) : (TValue)value);
        }

        protected abstract void SetValueImpl(TTarget target, TValue value);
    }
}
