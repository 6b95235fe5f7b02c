// Replacement of MvvmCross's Android platform (binding: target binding bases), written from Seldetro's callers.
using System;

namespace MvvmCross.Binding.Bindings.Target
{
    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
            // This stub keeps a strong reference to the target, so the binding keeps its view
            // alive until the binding is disposed. MvvmCross holds the target through a
            // WeakReference.
            Target = target;
        }

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        protected object Target { get; }

        public abstract Type TargetType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public abstract void SetValue(object value);

        /// <summary>
        /// Called once when the binding listens to the view (two-way and one-way-to-source bindings).
        /// </summary>
        public virtual void SubscribeToEvents()
        {
        }

        protected virtual void FireValueChanged(object newValue)
        {
            ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }

    public abstract class MvxTargetBinding<TTarget, TValue> : MvxTargetBinding
        where TTarget : class
    {
        protected MvxTargetBinding(TTarget target)
            : base(target)
        {
        }

        protected new TTarget Target => base.Target as TTarget;

        public override Type TargetType => typeof(TValue);

        public override void SetValue(object value)
        {
            SetValue(value == null ? default(TValue) : (TValue)value);
        }

        protected abstract void SetValue(TValue value);
    }
}
