// Replacement of MvvmCross's Android platform (binding: value converters by name), written from Seldetro's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Android.Views;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Bindings
{
    /// <summary>
    /// "Xxx" names the converter class XxxValueConverter or XxxConverter (or Xxx itself) of the loaded
    /// assemblies, constructed once. "Visibility" and "InvertedVisibility" (the Visibility plugin's) turn a
    /// truth into Visible or Gone.
    /// </summary>
    internal static class MvxValueConverterLookup
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<string, Func<IMvxValueConverter>> _factories = new Dictionary<string, Func<IMvxValueConverter>>();
        private static readonly Dictionary<string, IMvxValueConverter> _instances = new Dictionary<string, IMvxValueConverter>();
        private static readonly HashSet<Assembly> _scanned = new HashSet<Assembly>();

        static MvxValueConverterLookup()
        {
            _instances["Visibility"] = new MvxVisibilityValueConverter(false);
            _instances["InvertedVisibility"] = new MvxVisibilityValueConverter(true);
        }

        public static void AddAssemblies(IEnumerable<Assembly> assemblies)
        {
            lock (_lock)
            {
                foreach (var assembly in assemblies)
                    Scan(assembly);
            }
        }

        public static IMvxValueConverter Find(string name)
        {
            lock (_lock)
            {
                var found = Get(name);
                if (found != null)
                    return found;

                // On a miss this stub scans every loaded non-dynamic assembly, whereas MvvmCross
                // fills its converter registry once during setup, from the assemblies that setup
                // lists.
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                    Scan(assembly);

                return Get(name);
            }
        }

        private static IMvxValueConverter Get(string name)
        {
            if (_instances.TryGetValue(name, out var instance))
                return instance;

            if (!_factories.TryGetValue(name, out var factory))
            {
                // A name differing only in case still finds a converter in this stub, whereas
                // MvvmCross looks converters up by their exact name.
                var key = _factories.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
                if (key == null)
                    return null;

                factory = _factories[key];
            }

            instance = factory();
            _instances[name] = instance;
            return instance;
        }

        private static void Scan(Assembly assembly)
        {
            if (!_scanned.Add(assembly))
                return;

            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                                                  && typeof(IMvxValueConverter).IsAssignableFrom(t)
                                                  && t.GetConstructor(Type.EmptyTypes) != null))
            {
                Func<IMvxValueConverter> factory = () => (IMvxValueConverter)Activator.CreateInstance(type);
                foreach (var name in Names(type.Name))
                {
                    if (!_factories.ContainsKey(name))
                        _factories[name] = factory;
                }
            }
        }

        private static IEnumerable<string> Names(string typeName)
        {
            yield return typeName;
            foreach (var suffix in new[] { "ValueConverter", "Converter" })
            {
                if (typeName.EndsWith(suffix, StringComparison.Ordinal) && typeName.Length > suffix.Length)
                {
                    yield return typeName.Substring(0, typeName.Length - suffix.Length);
                    yield break;
                }
            }
        }

        private sealed class MvxVisibilityValueConverter : IMvxValueConverter
        {
            private readonly bool _inverted;

            public MvxVisibilityValueConverter(bool inverted)
            {
                _inverted = inverted;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return MvxValueConversion.ToBoolean(value) != _inverted ? ViewStates.Visible : ViewStates.Gone;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
