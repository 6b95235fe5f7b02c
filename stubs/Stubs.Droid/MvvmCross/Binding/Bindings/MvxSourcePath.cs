// Replacement of MvvmCross's Android platform (binding: source paths such as "A.B", "TextSource[Key]" or "."), written from Seldetro's callers.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace MvvmCross.Binding.Bindings
{
    /// <summary>
    /// Reads and writes a path on a source object and raises <see cref="Changed"/> when an object along the
    /// path reports (INotifyPropertyChanged) a change of the next step. "." or "" is the source itself.
    /// </summary>
    internal sealed class MvxSourcePath : IDisposable
    {
        private readonly Step[] _steps;
        private readonly List<Action> _unsubscribers = new List<Action>();
        private object _source;
        private bool _observe;

        public MvxSourcePath(string path)
        {
            Path = path ?? string.Empty;
            _steps = Parse(Path);
        }

        public event Action Changed;

        public string Path { get; }

        public void SetSource(object source, bool observe)
        {
            Unsubscribe();
            _source = source;
            _observe = observe;
            if (observe)
                Subscribe();
        }

        /// <summary>
        /// False when the source is null or a step on the way is null or missing; a null last value is true.
        /// </summary>
        public bool TryGetValue(out object value)
        {
            value = _source;
            if (value == null)
                return false;

            foreach (var step in _steps)
            {
                if (value == null || !step.TryGet(value, out value))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The declared type of the last step (the source's own type for "."), null when it cannot be reached.
        /// </summary>
        public Type ValueType
        {
            get
            {
                if (_steps.Length == 0)
                    return _source?.GetType();

                return TryGetParent(out var parent) ? _steps[_steps.Length - 1].ValueType(parent) : null;
            }
        }

        public bool TrySetValue(object value)
        {
            if (_steps.Length == 0 || !TryGetParent(out var parent) || parent == null)
                return false;

            return _steps[_steps.Length - 1].TrySet(parent, value);
        }

        public void Dispose()
        {
            Unsubscribe();
            _source = null;
        }

        private bool TryGetParent(out object parent)
        {
            parent = _source;
            for (var i = 0; i < _steps.Length - 1; i++)
            {
                if (parent == null || !_steps[i].TryGet(parent, out parent))
                    return false;
            }

            return parent != null;
        }

        private void Subscribe()
        {
            var current = _source;
            foreach (var step in _steps)
            {
                if (current == null)
                    break;

                if (current is INotifyPropertyChanged notifier)
                {
                    var watched = step;
                    PropertyChangedEventHandler handler = (sender, e) =>
                    {
                        if (watched.IsChangedBy(e.PropertyName))
                            OnStepChanged();
                    };
                    notifier.PropertyChanged += handler;
                    _unsubscribers.Add(() => notifier.PropertyChanged -= handler);
                }

                if (!step.TryGet(current, out current))
                    break;
            }
        }

        private void Unsubscribe()
        {
            foreach (var unsubscribe in _unsubscribers)
                unsubscribe();

            _unsubscribers.Clear();
        }

        private void OnStepChanged()
        {
            if (!_observe)
                return;

            Unsubscribe();
            Subscribe();
            Changed?.Invoke();
        }

        private static Step[] Parse(string path)
        {
            var steps = new List<Step>();
            var text = path.Trim();
            var i = 0;
            while (i < text.Length)
            {
                var c = text[i];
                if (c == '.' || char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '[')
                {
                    var end = text.IndexOf(']', i);
                    if (end < 0)
                        throw new FormatException("Unclosed indexer in binding path '" + path + "'");

                    steps.Add(Step.Indexer(text.Substring(i + 1, end - i - 1).Trim().Trim('\'', '"')));
                    i = end + 1;
                }
                else
                {
                    var start = i;
                    while (i < text.Length && text[i] != '.' && text[i] != '[')
                        i++;

                    steps.Add(Step.Property(text.Substring(start, i - start).Trim()));
                }
            }

            return steps.ToArray();
        }

        private sealed class Step
        {
            private static readonly ConcurrentDictionary<(Type Type, string Key), (PropertyInfo Property, object Key)> _indexers =
                new ConcurrentDictionary<(Type Type, string Key), (PropertyInfo Property, object Key)>();

            private string _name;
            private string _key;

            public static Step Property(string name) => new Step { _name = name };

            public static Step Indexer(string key) => new Step { _key = key };

            public bool IsChangedBy(string propertyName)
            {
                if (string.IsNullOrEmpty(propertyName))
                    return true;

                return _name != null
                    ? propertyName == _name
                    : propertyName == "Item[]" || propertyName == "Item" || propertyName == "Item[" + _key + "]";
            }

            public bool TryGet(object owner, out object value)
            {
                value = null;
                if (_name != null)
                {
                    var property = MvxTargetBindingFactoryRegistry.FindProperty(owner.GetType(), _name);
                    if (property == null || !property.CanRead)
                        return false;

                    value = property.GetValue(owner);
                    return true;
                }

                if (owner is IList list && !(owner is Array && owner.GetType().GetArrayRank() != 1) && int.TryParse(_key, out var index))
                {
                    if (index < 0 || index >= list.Count)
                        return false;

                    value = list[index];
                    return true;
                }

                var indexer = Indexer(owner.GetType(), out var key);
                if (indexer == null)
                    return false;

                try
                {
                    value = indexer.GetValue(owner, new[] { key });
                    return true;
                }
                catch (TargetInvocationException e) when (e.InnerException is KeyNotFoundException || e.InnerException is ArgumentOutOfRangeException)
                {
                    return false;
                }
            }

            public Type ValueType(object owner)
            {
                if (_name != null)
                    return MvxTargetBindingFactoryRegistry.FindProperty(owner.GetType(), _name)?.PropertyType;

                return Indexer(owner.GetType(), out _)?.PropertyType;
            }

            public bool TrySet(object owner, object value)
            {
                object key = null;
                var property = _name != null ? MvxTargetBindingFactoryRegistry.FindProperty(owner.GetType(), _name) : Indexer(owner.GetType(), out key);
                if (property == null || !property.CanWrite || !MvxValueConversion.TryConvert(value, property.PropertyType, out var converted))
                    return false;

                if (_name != null)
                    property.SetValue(owner, converted);
                else
                    property.SetValue(owner, converted, new[] { key });

                return true;
            }

            /// <summary>
            /// The first one-parameter indexer of the type that takes the key, with the key converted to its
            /// parameter type; looked up once per type and key, as reads ask on every update.
            /// </summary>
            private PropertyInfo Indexer(Type type, out object key)
            {
                var found = _indexers.GetOrAdd((type, _key), k => FindIndexer(k.Type, k.Key));
                key = found.Key;
                return found.Property;
            }

            private static (PropertyInfo Property, object Key) FindIndexer(Type type, string keyText)
            {
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 1))
                {
                    if (MvxValueConversion.TryConvert(keyText, property.GetIndexParameters()[0].ParameterType, out var key))
                        return (property, key);
                }

                return (null, null);
            }
        }
    }
}
