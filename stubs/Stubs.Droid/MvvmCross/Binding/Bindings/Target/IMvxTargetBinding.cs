// Replacement of MvvmCross's Android platform (binding: target side of a binding), written from Seldetro's callers.
using System;

namespace MvvmCross.Binding.Bindings.Target
{
    /// <summary>
    /// Sets one property of a view; when the view changes the value itself it raises <see cref="ValueChanged"/>.
    /// </summary>
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }

        MvxBindingMode DefaultMode { get; }

        void SetValue(object value);

        void SubscribeToEvents();

        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
