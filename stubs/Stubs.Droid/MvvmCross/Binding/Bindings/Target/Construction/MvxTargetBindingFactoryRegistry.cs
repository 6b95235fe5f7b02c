// Replacement of MvvmCross's Android platform (binding: the registry that turns "view + name" into a target binding), written from Seldetro's callers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    /// <summary>
    /// Looks for a registered factory from the target's own type up through its base types and interfaces
    /// (for one type and name the last registration wins); without one, binds a public settable property of
    /// that name (two-way when the target has a "NameChanged" event), or else an event of that name to a command.
    /// </summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private static readonly ConcurrentDictionary<(Type Type, string Name), PropertyInfo> _properties = new ConcurrentDictionary<(Type Type, string Name), PropertyInfo>();
        private readonly Dictionary<(Type, string), IMvxPluginTargetBindingFactory> _factories = new Dictionary<(Type, string), IMvxPluginTargetBindingFactory>();

        public void RegisterFactory(IMvxPluginTargetBindingFactory factory)
        {
            _factories[(factory.TargetType, factory.TargetName)] = factory;
        }

        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            binding = null;
            if (target == null || string.IsNullOrEmpty(targetName))
                return false;

            foreach (var type in TypeChain(target.GetType()))
            {
                if (_factories.TryGetValue((type, targetName), out var factory))
                {
                    binding = factory.CreateBinding(target, targetName);
                    if (binding != null)
                        return true;
                }
            }

            var property = FindProperty(target.GetType(), targetName);
            if (property != null && property.CanWrite && property.GetSetMethod() != null)
            {
                var changed = target.GetType().GetEvent(targetName + "Changed", BindingFlags.Public | BindingFlags.Instance);
                binding = changed != null && changed.EventHandlerType.GetMethod("Invoke").ReturnType == typeof(void)
                    ? new MvxWithEventPropertyInfoTargetBinding(target, property, changed)
                    : new MvxPropertyInfoTargetBinding(target, property);
                return true;
            }

            var targetEvent = target.GetType().GetEvent(targetName, BindingFlags.Public | BindingFlags.Instance);
            if (targetEvent != null && targetEvent.EventHandlerType.GetMethod("Invoke").ReturnType == typeof(void))
            {
                binding = new MvxEventCommandTargetBinding(target, targetEvent);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The public instance property of that name declared lowest in the hierarchy (a "new" property hides the base one).
        /// Looked up once per type and name: source paths ask on every read.
        /// </summary>
        internal static PropertyInfo FindProperty(Type type, string name)
        {
            return _properties.GetOrAdd((type, name), key =>
                key.Type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.Name == key.Name && p.GetIndexParameters().Length == 0)
                        .OrderByDescending(p => Depth(p.DeclaringType))
                        .FirstOrDefault());
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type; t != null; t = t.BaseType)
                depth++;

            return depth;
        }

        private static IEnumerable<Type> TypeChain(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                yield return t;

            foreach (var i in type.GetInterfaces())
                yield return i;
        }
    }
}
