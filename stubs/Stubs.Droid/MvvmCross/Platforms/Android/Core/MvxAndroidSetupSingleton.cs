// Replacement of MvvmCross's Android platform (runs the app's setup once), written from Seldetro's callers.
using System;
using System.Linq;
using System.Reflection;
using Android.Content;

namespace MvvmCross.Platforms.Android.Core
{
    /// <summary>
    /// The app's setup is the one concrete class deriving from <see cref="MvxAndroidSetup"/>, looked for first in
    /// the assembly of the activity asking, then in every loaded assembly.
    /// </summary>
    public class MvxAndroidSetupSingleton
    {
        private static readonly object _lock = new object();
        private static MvxAndroidSetupSingleton _instance;

        private readonly Type _setupType;
        private MvxAndroidSetup _setup;
        private bool _appStarted;

        private MvxAndroidSetupSingleton(Type setupType)
        {
            _setupType = setupType;
        }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (_lock)
            {
                return _instance ?? (_instance = new MvxAndroidSetupSingleton(FindSetupType(applicationContext)));
            }
        }

        /// <summary>Forgets the setup and the app start, as a new process would (for tests that start the app again).</summary>
        public static void Reset()
        {
            lock (_lock)
            {
                _instance = null;
            }
        }

        public virtual void EnsureInitialized()
        {
            lock (_lock)
            {
                if (_setup != null)
                    return;

                _setup = (MvxAndroidSetup)Activator.CreateInstance(_setupType);
                _setup.Initialize();
            }
        }

        /// <summary>
        /// True the first time only: the app start runs once per process.
        /// </summary>
        internal bool TryMarkAppStarted()
        {
            lock (_lock)
            {
                if (_appStarted)
                    return false;

                _appStarted = true;
                return true;
            }
        }

        private static Type FindSetupType(Context context)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
            var own = context?.GetType().Assembly;
            if (own != null)
            {
                assemblies.Remove(own);
                assemblies.Insert(0, own);
            }

            foreach (var assembly in assemblies)
            {
                var found = SetupTypes(assembly);
                if (found.Length == 1)
                    return found[0];
                if (found.Length > 1)
                    throw new InvalidOperationException("More than one setup class in " + assembly.GetName().Name + ": " + string.Join(", ", found.Select(t => t.FullName)));
            }

            throw new InvalidOperationException("No class deriving from MvxAndroidSetup is loaded");
        }

        private static Type[] SetupTypes(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            return types.Where(t => t.IsClass && !t.IsAbstract && typeof(MvxAndroidSetup).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null).ToArray();
        }
    }
}
