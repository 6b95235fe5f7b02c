// Replacement of MvvmCross's Android platform (binding: registration helpers for target bindings), written from Seldetro's callers.
using System;
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        public static void RegisterCustomBindingFactory<TView>(this IMvxTargetBindingFactoryRegistry registry, string customName, Func<TView, IMvxTargetBinding> creator)
            where TView : class
        {
            registry.RegisterFactory(new MvxCustomBindingFactory<TView>(customName, creator));
        }

        /// <summary>
        /// Binds the property <paramref name="targetName"/> of <paramref name="targetType"/> views through
        /// <paramref name="bindingType"/>, constructed with (object target, PropertyInfo property).
        /// </summary>
        public static void RegisterPropertyInfoBindingFactory(this IMvxTargetBindingFactoryRegistry registry, Type bindingType, Type targetType, string targetName)
        {
            registry.RegisterFactory(new MvxPropertyInfoTargetBindingFactory(bindingType, targetType, targetName));
        }

        private sealed class MvxPropertyInfoTargetBindingFactory : IMvxPluginTargetBindingFactory
        {
            private readonly Type _bindingType;

            public MvxPropertyInfoTargetBindingFactory(Type bindingType, Type targetType, string targetName)
            {
                _bindingType = bindingType;
                TargetType = targetType;
                TargetName = targetName;
            }

            public Type TargetType { get; }

            public string TargetName { get; }

            public IMvxTargetBinding CreateBinding(object target, string targetName)
            {
                var property = MvxTargetBindingFactoryRegistry.FindProperty(target.GetType(), targetName);
                if (property == null)
                    return null;

                // A constructor that throws makes this stub rethrow its exception, whereas
                // MvvmCross's factory logs the error and returns no binding.
                try
                {
                    return (IMvxTargetBinding)Activator.CreateInstance(_bindingType, target, property);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException ?? e;
                }
            }
        }
    }
}
