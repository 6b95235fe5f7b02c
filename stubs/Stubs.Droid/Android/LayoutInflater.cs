// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// LayoutInflater builds the view tree from Resources/layout/NAME.xml. Tag names become stand-in classes
// (short names from Android.Widget/Android.Views/Android.Webkit, dotted names from any loaded assembly,
// case-insensitively); android:id="@+id/x" becomes Resource.Id.x; every attribute stays readable through
// the view's IAttributeSet. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly object _typesLock = new object();
        private static readonly string[] _shortNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        private static readonly (string Java, string Stub)[] _packageAliases =
        {
            ("android.support.constraint.", "Android.Support.Constraints."),
            ("androidx.constraintlayout.widget.", "Android.Support.Constraints."),
            ("androidx.appcompat.widget.", "Android.Support.V7.Widget."),
            ("androidx.recyclerview.widget.", "Android.Support.V7.Widget."),
            ("androidx.drawerlayout.widget.", "Android.Support.V4.Widget."),
            ("androidx.swiperefreshlayout.widget.", "Android.Support.V4.Widget."),
            ("androidx.viewpager.widget.", "Android.Support.V4.View."),
            ("com.google.android.material.navigation.", "Android.Support.Design.Widget."),
            ("com.google.android.material.floatingactionbutton.", "Android.Support.Design.Widget.")
        };

        private static Dictionary<string, Type> _viewTypes;
        private static int _assemblyCount;

        protected LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        /// <summary>Called for each view this inflater creates, with the attributes of its element (for bindings).</summary>
        public Action<View, IAttributeSet> ViewCreated { get; set; }

        /// <summary>
        /// What an inflater without its own ViewCreated calls instead: while a layout is binding-inflated, the
        /// layouts plain inflates make inside it (a custom view inflating its content) bind to the same context.
        /// </summary>
        public static Func<Action<View, IAttributeSet>> AmbientViewCreated { get; set; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = ResourceTable.LoadXml("Layout", "layout", resource);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    // With no root, or with attachToRoot false, a <merge> root throws
                    // InvalidOperationException here, whereas Android throws InflateException with
                    // the same message.
                    throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }

                InflateChildren(element, root);
                return root;
            }

            var view = CreateView(element, root);
            if (root != null && attachToRoot)
            {
                root.AddView(view, view.LayoutParameters);
                return root;
            }

            return view;
        }

        /// <summary>Creates the stand-in view for a tag name through its (Context, IAttributeSet) or (Context) constructor.</summary>
        internal static View CreateView(string name, Context context, IAttributeSet attrs)
        {
            var type = FindViewType(name) ?? throw new InvalidOperationException($"Layout tag <{name}>: no view class of that name is loaded");
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                if (withAttrs != null)
                {
                    return (View)withAttrs.Invoke(new object[] { context, attrs });
                }

                var plain = type.GetConstructor(new[] { typeof(Context) })
                    ?? throw new InvalidOperationException($"{type.FullName} has no (Context, IAttributeSet) or (Context) constructor");
                return (View)plain.Invoke(new object[] { context });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private View CreateView(XElement element, ViewGroup parent)
        {
            var attrs = new XmlAttributeSet(element);
            var view = CreateView(element.Name.LocalName, Context, attrs);
            if (parent != null)
            {
                view.LayoutParameters = parent.CreateLayoutParams(attrs);
            }

            (ViewCreated ?? AmbientViewCreated?.Invoke())?.Invoke(view, attrs);
            if (element.HasElements)
            {
                InflateChildren(element, view as ViewGroup ?? throw new InvalidOperationException(
                    $"Layout tag <{element.Name.LocalName}> has children but {view.GetType().FullName} is not a ViewGroup"));
            }

            return view;
        }

        private void InflateChildren(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "requestFocus":
                        parent.RequestFocus();
                        break;
                    // Only the include tag's android:id and android:visibility reach the included
                    // view here; its layout_* attributes are never applied, whereas Android builds
                    // the included view's layout params from them when width and height are both
                    // given.
                    case "include":
                        var count = parent.ChildCount;
                        Inflate(ResourceTable.ResolveId((string)child.Attribute("layout")), parent, true);
                        var id = (string)child.Attribute(ResourceTable.AndroidNs + "id");
                        var visibility = (string)child.Attribute(ResourceTable.AndroidNs + "visibility");
                        if (parent.ChildCount == count + 1)
                        {
                            var included = parent.GetChildAt(count);
                            if (id != null)
                            {
                                included.Id = ResourceTable.ResolveId(id);
                            }

                            if (visibility != null)
                            {
                                included.Visibility = View.ParseVisibility(visibility);
                            }
                        }

                        break;
                    // Every other tag, <tag> and <blink> included, is looked up as a view class,
                    // so those two fail here, while Android takes them as a view tag and a
                    // blinking layout.
                    default:
                        var view = CreateView(child, parent);
                        parent.AddView(view, view.LayoutParameters);
                        break;
                }
            }
        }

        private static Type FindViewType(string name)
        {
            if (name.IndexOf('.') < 0)
            {
                return _shortNamespaces.Select(ns => typeof(View).Assembly.GetType(ns + name)).FirstOrDefault(t => t != null);
            }

            foreach (var (java, stub) in _packageAliases)
            {
                if (name.StartsWith(java, StringComparison.Ordinal))
                {
                    name = stub + name.Substring(java.Length);
                }
            }

            lock (_typesLock)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (_viewTypes == null || (!_viewTypes.ContainsKey(name.ToLowerInvariant()) && assemblies.Length != _assemblyCount))
                {
                    _assemblyCount = assemblies.Length;
                    _viewTypes = new Dictionary<string, Type>();
                    foreach (var type in assemblies.Where(a => !a.IsDynamic).SelectMany(ExportedTypes).Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract))
                    {
                        _viewTypes[type.FullName.Replace('+', '.').ToLowerInvariant()] = type;
                    }
                }

                return _viewTypes.TryGetValue(name.ToLowerInvariant(), out var found) ? found : null;
            }
        }

        private static IEnumerable<Type> ExportedTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetExportedTypes();
            }
            catch (Exception)
            {
                return Type.EmptyTypes;
            }
        }

        private sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            private readonly List<XAttribute> _attributes;

            public XmlAttributeSet(XElement element)
            {
                _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
            }

            public int AttributeCount => _attributes.Count;

            public string GetAttributeName(int index) => _attributes[index].Name.LocalName;

            public string GetAttributeValue(int index) => _attributes[index].Value;

            public string GetAttributeValue(string namespaceUri, string name)
            {
                return _attributes.FirstOrDefault(a => a.Name.LocalName == name
                    && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
            }
        }
    }
}
