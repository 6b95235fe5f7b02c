// Replacement of MvvmCross's Android platform (binding: binding context contracts), written from Seldetro's callers.
using System;
using MvvmCross.Base;
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding.BindingContext
{
    /// <summary>
    /// Holds the bindings of one view (or control, or list row) and the object they read from.
    /// </summary>
    public interface IMvxBindingContext : IMvxDataConsumer
    {
        event EventHandler DataContextChanged;

        /// <summary>Runs the action once the data context is set (at once when it already is).</summary>
        void DelayBind(Action action);

        void RegisterBinding(object target, IMvxUpdateableBinding binding);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }
}
