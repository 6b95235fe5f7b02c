// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// Android.Runtime, and the two settings the host gives it: the app's R class and the Resources folder.
using System;
using System.IO;
using System.Linq;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// Where resources come from. <see cref="ResourceType"/> is the app's R class (Seldetro.Droid.Resource, with
    /// nested Id, Layout, String, Color...); when not set, a loaded type named Resource with a nested Layout class
    /// is taken, preferably from an assembly that holds activities. <see cref="ResourcesDirectory"/> holds layout/, values/, menu/; when not set, a
    /// Resources folder next to the running program, or Seldetro.Droid/Resources found upward from it.
    /// </summary>
    public static class ResourceIdManager
    {
        private static Type _resourceType;
        private static string _resourcesDirectory;

        public static Type ResourceType
        {
            get => _resourceType ??= FindResourceType();
            set
            {
                _resourceType = value;
                Android.Content.Res.ResourceTable.Reset();
            }
        }

        public static string ResourcesDirectory
        {
            get => _resourcesDirectory ??= FindResourcesDirectory();
            set
            {
                _resourcesDirectory = value;
                Android.Content.Res.ResourceTable.Reset();
            }
        }

        public static void UpdateIdValues()
        {
        }

        private static Type FindResourceType()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && a != typeof(ResourceIdManager).Assembly)
                .SelectMany(a =>
                {
                    try { return a.GetExportedTypes(); }
                    catch (Exception) { return Type.EmptyTypes; }
                })
                .Where(t => t.Name == "Resource" && t.GetNestedType("Layout") != null)
                .OrderBy(t => t.Assembly.GetTypes().Any(a => typeof(Android.App.Activity).IsAssignableFrom(a)) ? 0 : 1)
                .FirstOrDefault();
        }

        private static string FindResourcesDirectory()
        {
            var next = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (Directory.Exists(next))
            {
                return next;
            }

            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, "Seldetro.Droid", "Resources");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }

            return next;
        }
    }
}
