// Replacement of MvvmCross's Android platform (binding: target binding factories), written from Seldetro's callers.
using System;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    /// <summary>
    /// Makes the target binding for one bindable name (e.g. "Text") on targets of one type and its subtypes.
    /// </summary>
    public interface IMvxPluginTargetBindingFactory
    {
        Type TargetType { get; }

        string TargetName { get; }

        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterFactory(IMvxPluginTargetBindingFactory factory);

        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }

    public class MvxCustomBindingFactory<TTarget> : IMvxPluginTargetBindingFactory
        where TTarget : class
    {
        private readonly Func<TTarget, IMvxTargetBinding> _targetBindingCreator;

        public MvxCustomBindingFactory(string targetFakePropertyName, Func<TTarget, IMvxTargetBinding> targetBindingCreator)
        {
            TargetName = targetFakePropertyName;
            _targetBindingCreator = targetBindingCreator;
        }

        public Type TargetType => typeof(TTarget);

        public string TargetName { get; }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            return target is TTarget typed ? _targetBindingCreator(typed) : null;
        }
    }
}
