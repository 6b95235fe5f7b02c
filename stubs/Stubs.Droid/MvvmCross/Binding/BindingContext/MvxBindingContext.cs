// Replacement of MvvmCross's Android platform (binding: binding context), written from Seldetro's callers.
using System;
using System.Collections.Generic;
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding.BindingContext
{
    /// <summary>
    /// Setting <see cref="DataContext"/> points every binding at the new object; the first non-null data
    /// context also runs the actions queued by DelayBind.
    /// </summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<KeyValuePair<object, IMvxUpdateableBinding>> _bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
        private readonly List<Action> _delayedActions = new List<Action>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                foreach (var binding in _bindings.ToArray())
                    binding.Value.SetDataContext(value);

                if (value != null)
                    RunDelayedActions();

                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void DelayBind(Action action)
        {
            _delayedActions.Add(action);
            if (_dataContext != null)
                RunDelayedActions();
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(target, binding));
        }

        public void ClearAllBindings()
        {
            var bindings = _bindings.ToArray();
            _bindings.Clear();
            foreach (var binding in bindings)
                binding.Value.Dispose();
        }

        private void RunDelayedActions()
        {
            var actions = _delayedActions.ToArray();
            _delayedActions.Clear();
            foreach (var action in actions)
                action();
        }
    }
}
