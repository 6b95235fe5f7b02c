// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// Context, Intent and the resources a Context answers from Resources/values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.InputMethods;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoAnimation = 65536,
        ClearTop = 67108864,
        NewTask = 268435456,
        ClearTask = 32768,
        SingleTop = 536870912
    }

    public interface IDialogInterface
    {
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public AssetManager Assets { get; } = new AssetManager();

        public virtual Resources Resources => Resources.System;

        /// <summary>
        /// A fixed name here; on Android it is the installed package's name.
        /// </summary>
        public string PackageName => "com.seldetro.droid";

        public virtual Context ApplicationContext => Application.Context;

        /// <summary>
        /// Null for every name except the input method service; on Android the other names give
        /// their system managers.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == InputMethodService ? new InputMethodManager() : null;

        public virtual void StartActivity(Intent intent) => ActivityHost.StartActivity(intent);

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);

        /// <summary>
        /// The style resource is ignored here, so values come only from an attribute set (none
        /// here); on Android the style supplies them.
        /// </summary>
        public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray(null, attrs);

        /// <summary>
        /// The default style attribute and style resource are ignored here; on Android they fill in
        /// attributes that the set does not give.
        /// </summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        public string ShortClassName => "." + Type.Name;
    }

    public class Intent : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext, type);
        }

        public ComponentName Component { get; set; }

        public ActivityFlags Flags { get; set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value as string : null;

        public IParcelable GetParcelableExtra(string name) => _extras.TryGetValue(name, out var value) ? value as IParcelable : null;
    }

    /// <summary>Which intents an activity takes; a foreground dispatch given none takes every tag.</summary>
    public class IntentFilter : Java.Lang.Object
    {
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2
    }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    /// <summary>Opens files of Seldetro.Droid/Assets (the folder beside Resources).</summary>
    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            var root = Path.Combine(Path.GetDirectoryName(ResourceIdManager.ResourcesDirectory.TrimEnd('/', '\\')), "Assets");
            return File.OpenRead(Path.Combine(root, fileName));
        }
    }

    /// <summary>Answers from Resources/values through the app's R class (see ResourceIdManager).</summary>
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();

        public Configuration Configuration { get; } = new Configuration();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public string GetString(int id) => ResourceTable.GetValue("string", id);

        public int GetColor(int id) => ResourceTable.ParseColor(ResourceTable.GetValue("color", id));

        public float GetDimension(int id) => ResourceTable.ParseDimension(ResourceTable.GetValue("dimen", id));

        /// <summary>Name may be "x", "drawable/x" or "package:drawable/x"; 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            name = name.Substring(name.IndexOf(':') + 1);
            var slash = name.IndexOf('/');
            if (slash >= 0)
            {
                defType = name.Substring(0, slash);
                name = name.Substring(slash + 1);
            }

            return ResourceTable.GetId(ResourceTable.KindOf(defType), name);
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    /// <summary>The values of the asked attributes (ids of Resource.Attribute) read from the attribute set.</summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly string[] _values;

        internal TypedArray(IAttributeSet set, int[] attrs)
        {
            _values = (attrs ?? new int[0])
                .Select(a => ResourceTable.GetName("Attribute", a))
                .Select(name => name == null ? null : set?.GetAttributeValue(null, name))
                .Select(ResourceTable.Resolve)
                .ToArray();
        }

        public int Length() => _values.Length;

        public string GetString(int index) => index >= 0 && index < _values.Length ? _values[index] : null;

        public void Recycle()
        {
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
        User = 2
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }
}
