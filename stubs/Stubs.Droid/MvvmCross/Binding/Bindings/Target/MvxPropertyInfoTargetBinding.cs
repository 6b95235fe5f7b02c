// Replacement of MvvmCross's Android platform (binding: binding to a plain property of the target), written from Seldetro's callers.
using System;
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target)
        {
            TargetPropertyInfo = targetPropertyInfo;
        }

        protected PropertyInfo TargetPropertyInfo { get; }

        public override Type TargetType => TargetPropertyInfo.PropertyType;

        protected override void SetValueImpl(object target, object value)
        {
            TargetPropertyInfo.SetValue(target, value);
        }
    }

    public class MvxPropertyInfoTargetBinding<TView> : MvxPropertyInfoTargetBinding
        where TView : class
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        {
        }

        protected TView View => Target as TView;
    }

    /// <summary>
    /// A property whose owner raises a "NameChanged" event: the binding is two-way by default and reads the
    /// property back when the event fires.
    /// </summary>
    internal class MvxWithEventPropertyInfoTargetBinding : MvxPropertyInfoTargetBinding
    {
        private readonly EventInfo _changedEvent;
        private Delegate _handler;

        public MvxWithEventPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo, EventInfo changedEvent)
            : base(target, targetPropertyInfo)
        {
            _changedEvent = changedEvent;
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override void SubscribeToEvents()
        {
            if (_handler != null || Target == null)
                return;

            _handler = MvxEventHandlers.Create(_changedEvent.EventHandlerType, () => FireValueChanged(TargetPropertyInfo.GetValue(Target)));
            _changedEvent.AddEventHandler(Target, _handler);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _handler != null && Target != null)
                _changedEvent.RemoveEventHandler(Target, _handler);

            _handler = null;
            base.Dispose(isDisposing);
        }
    }

    /// <summary>
    /// A bound event of the target (e.g. "LongClick") runs the bound command.
    /// </summary>
    internal class MvxEventCommandTargetBinding : MvxTargetBinding
    {
        private readonly EventInfo _event;
        private Delegate _handler;
        private System.Windows.Input.ICommand _command;

        public MvxEventCommandTargetBinding(object target, EventInfo targetEvent)
            : base(target)
        {
            _event = targetEvent;
            _handler = MvxEventHandlers.Create(_event.EventHandlerType, OnEvent);
            _event.AddEventHandler(target, _handler);
        }

        public override Type TargetType => typeof(System.Windows.Input.ICommand);

        public override void SetValue(object value)
        {
            _command = value as System.Windows.Input.ICommand;
        }

        private void OnEvent()
        {
            if (_command != null && _command.CanExecute(null))
                _command.Execute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _handler != null && Target != null)
                _event.RemoveEventHandler(Target, _handler);

            _handler = null;
            base.Dispose(isDisposing);
        }
    }
}
