// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// Android.OS, Android.Util and the framework R (Android.Resource).
using System.Collections.Generic;
using Android.Content.Res;
using Android.Runtime;

namespace Android
{
    public class Resource
    {
        public class Id
        {
            public const int Content = 16908290;
            public const int Home = 16908332;
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

        public void PutString(string key, string value) => _strings[key] = value;

        public string GetString(string key) => _strings.TryGetValue(key, out var value) ? value : null;
    }

    public enum BuildVersionCodes
    {
        KitkatWatch = 20,
        P = 28
    }

    /// <summary>Answers as a real phone (a Pixel 3a on Android 9), not an emulator.</summary>
    public static class Build
    {
        public static string Fingerprint => "google/sargo/sargo:9/PQ3B.190801.002/5674421:user/release-keys";

        public static string Model => "Pixel 3a";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public class StrictMode : Java.Lang.Object
    {
        public static void SetVmPolicy(VmPolicy policy)
        {
        }

        public class VmPolicy : Java.Lang.Object
        {
            public class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }

    public interface IParcelable : IJavaObject
    {
    }

    public interface IBinder : IJavaObject
    {
    }

    internal class Binder : Java.Lang.Object, IBinder
    {
    }
}

namespace Android.Util
{
    /// <summary>
    /// The attributes of one element of a layout file. Names are given without prefix; a null namespace
    /// matches any, so GetAttributeValue(null, "MvxBind") reads local:MvxBind.
    /// </summary>
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        string GetAttributeValue(string namespaceUri, string name);
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;

        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 1920;
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            return unit == ComplexUnitType.Px ? value : value * (metrics ?? Resources.System.DisplayMetrics).Density;
        }
    }
}
