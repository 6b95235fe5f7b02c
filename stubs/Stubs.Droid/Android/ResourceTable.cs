// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// the lookups behind R ids, layout/menu files and Resources/values, read from the app's R class and XML files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content.Res
{
    internal static class ResourceTable
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        private static readonly object _lock = new object();
        private static readonly Dictionary<string, string> _kindByPrefix = new Dictionary<string, string>
        {
            ["id"] = "Id", ["layout"] = "Layout", ["drawable"] = "Drawable", ["mipmap"] = "Mipmap", ["menu"] = "Menu",
            ["string"] = "String", ["color"] = "Color", ["dimen"] = "Dimension", ["anim"] = "Animation",
            ["style"] = "Style", ["attr"] = "Attribute", ["integer"] = "Integer"
        };

        private static Dictionary<string, Dictionary<string, int>> _ids;
        private static Dictionary<int, (string Kind, string Name)> _names;
        private static Dictionary<string, XElement> _values;
        /// <summary>
        /// Ids written as @+id/ that the R class lacks are numbered from this counter in order of
        /// first lookup, so their values depend on that order, unlike the fixed values the Android
        /// build writes into R.
        /// </summary>
        private static int _nextGeneratedId = 0x7F1F0000;

        public static void Reset()
        {
            lock (_lock)
            {
                _ids = null;
                _names = null;
                _values = null;
            }
        }

        public static string KindOf(string prefix) => _kindByPrefix.TryGetValue(prefix, out var kind) ? kind : prefix;

        public static int GetId(string kind, string name)
        {
            lock (_lock)
            {
                LoadIds();
                return _ids.TryGetValue(kind, out var byName) && byName.TryGetValue(name, out var id) ? id : 0;
            }
        }

        /// <summary>An id a layout or menu declares with @+id/ that the R class lacks gets a fresh value.</summary>
        public static int GetOrAddId(string name)
        {
            lock (_lock)
            {
                var id = GetId("Id", name);
                if (id == 0)
                {
                    id = _nextGeneratedId++;
                    Add("Id", name, id);
                }

                return id;
            }
        }

        public static string GetName(string kind, int id)
        {
            lock (_lock)
            {
                LoadIds();
                return _names.TryGetValue(id, out var entry) && (kind == null || entry.Kind == kind) ? entry.Name : null;
            }
        }

        /// <summary>Resolves "@+id/x", "@id/x", "@layout/x", "@android:id/content" and the like to an id; 0 if unknown.</summary>
        public static int ResolveId(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@')
            {
                return int.TryParse(reference, out var literal) ? literal : 0;
            }

            var slash = reference.IndexOf('/');
            var prefix = reference.Substring(1, slash - 1).TrimStart('+');
            var name = reference.Substring(slash + 1);
            if (prefix.StartsWith("android:"))
            {
                // Android ids other than content and home get a generated id here, not their fixed
                // android.R.id value.
                return prefix == "android:id" && name == "content" ? Android.Resource.Id.Content
                    : prefix == "android:id" && name == "home" ? Android.Resource.Id.Home
                    : GetOrAddId("android:" + name);
            }

            if (prefix == "id")
            {
                return GetOrAddId(name);
            }

            return GetId(KindOf(prefix), name);
        }

        public static string FindFile(string folder, string name)
        {
            var dir = Path.Combine(ResourceIdManager.ResourcesDirectory, folder);
            var path = Path.Combine(dir, name + ".xml");
            if (File.Exists(path))
            {
                return path;
            }

            if (!Directory.Exists(dir))
            {
                return null;
            }

            return Directory.EnumerateFiles(dir, "*.xml")
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Loads the layout (or menu) file for a resource id of the given kind.</summary>
        public static XElement LoadXml(string kind, string folder, int id)
        {
            var name = GetName(kind, id) ?? throw new Resources.NotFoundException(
                $"No {kind} resource has id 0x{id:X8} in {ResourceIdManager.ResourceType?.FullName ?? "(no R class: set ResourceIdManager.ResourceType)"}");
            var path = FindFile(folder, name) ?? throw new Resources.NotFoundException(
                $"{folder}/{name}.xml not found under {ResourceIdManager.ResourcesDirectory}");
            return XDocument.Load(path).Root;
        }

        /// <summary>The text of a values entry (string, color, dimen, integer...), references followed.</summary>
        public static string GetValue(string tag, int id)
        {
            var name = GetName(KindOf(tag), id) ?? throw new Resources.NotFoundException($"No {tag} resource has id 0x{id:X8}");
            return GetValue(tag, name) ?? throw new Resources.NotFoundException($"No <{tag} name=\"{name}\"> in values");
        }

        public static string GetValue(string tag, string name)
        {
            lock (_lock)
            {
                LoadValues();
                // The entry's text is only trimmed: the escape and quote handling Android applies
                // to string resources is not done.
                return _values.TryGetValue(tag + "/" + name, out var element) ? Resolve(element.Value.Trim()) : null;
            }
        }

        /// <summary>A literal stays as it is; "@string/x", "@color/x", "@dimen/x" answer their values.</summary>
        public static string Resolve(string value)
        {
            if (string.IsNullOrEmpty(value) || value[0] != '@' || value.IndexOf('/') < 0)
            {
                return value;
            }

            var slash = value.IndexOf('/');
            var tag = value.Substring(1, slash - 1);
            var name = value.Substring(slash + 1);
            if (tag == "android:color")
            {
                // Only white, black and transparent are known among android colors; any other name
                // gives null.
                return name == "white" ? "#FFFFFFFF" : name == "black" ? "#FF000000" : name == "transparent" ? "#00000000" : null;
            }

            return tag == "string" || tag == "color" || tag == "dimen" || tag == "integer" || tag == "bool"
                ? GetValue(tag, name)
                : value;
        }

        public static int ParseColor(string value)
        {
            var hex = value.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }

            var argb = Convert.ToUInt32(hex, 16);
            return (int)(hex.Length == 6 ? 0xFF000000 | argb : argb);
        }

        /// <summary>"16dp", "14sp", "3px", "match_parent"... in pixels (one pixel per dp: nothing is drawn).</summary>
        public static float ParseDimension(string value)
        {
            value = Resolve(value)?.Trim();
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            if (value == "match_parent" || value == "fill_parent")
            {
                return -1;
            }

            if (value == "wrap_content")
            {
                return -2;
            }

            // The unit suffix is dropped, so px is scaled by Density just like dp and sp, whereas
            // Android leaves px unscaled: "3px" at density 2 gives 6 here.
            var number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            return float.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var result)
                ? result * Resources.System.DisplayMetrics.Density
                : 0;
        }

        private static void LoadIds()
        {
            if (_ids != null)
            {
                return;
            }

            _ids = new Dictionary<string, Dictionary<string, int>>();
            _names = new Dictionary<int, (string, string)>();
            var type = ResourceIdManager.ResourceType;
            if (type == null)
            {
                return;
            }

            foreach (var nested in type.GetNestedTypes())
            {
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    Add(nested.Name, field.Name, (int)field.GetValue(null));
                }
            }
        }

        private static void Add(string kind, string name, int id)
        {
            if (!_ids.TryGetValue(kind, out var byName))
            {
                _ids[kind] = byName = new Dictionary<string, int>();
            }

            byName[name] = id;
            if (!_names.ContainsKey(id))
            {
                _names[id] = (kind, name);
            }
        }

        private static void LoadValues()
        {
            if (_values != null)
            {
                return;
            }

            _values = new Dictionary<string, XElement>();
            // Only the unqualified values folder is read; qualified folders such as values-night
            // are never consulted, unlike Android, which picks them by configuration.
            var dir = Path.Combine(ResourceIdManager.ResourcesDirectory, "values");
            if (!Directory.Exists(dir))
            {
                return;
            }

            foreach (var file in Directory.EnumerateFiles(dir, "*.xml"))
            {
                foreach (var element in XDocument.Load(file).Root.Elements())
                {
                    var name = (string)element.Attribute("name");
                    if (name != null)
                    {
                        _values[element.Name.LocalName + "/" + name] = element;
                    }
                }
            }
        }
    }
}
