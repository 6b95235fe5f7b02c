// Replacement of MvvmCross's Android platform (view model plumbing shared by activities, fragments and the presenter), written from Seldetro's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    internal static class MvxViewSupport
    {
        private const string RequestKey = "MvxViewModelRequest";
        private static readonly Dictionary<string, MvxViewModelRequest> _pendingRequests = new Dictionary<string, MvxViewModelRequest>();
        private static readonly Type[] _genericViews = { typeof(MvxAppCompatActivity<>), typeof(MvxFragment<>), typeof(MvxDialogFragment<>) };

        /// <summary>
        /// The intent carries a key to the request, which the started activity takes in OnCreate.
        /// </summary>
        public static void PutRequest(Intent intent, MvxViewModelRequest request)
        {
            var key = Guid.NewGuid().ToString("N");
            lock (_pendingRequests)
            {
                _pendingRequests[key] = request;
            }

            intent.PutExtra(RequestKey, key);
        }

        public static MvxViewModelRequest TakeRequest(Intent intent)
        {
            var key = intent?.GetStringExtra(RequestKey);
            if (key == null)
                return null;

            lock (_pendingRequests)
            {
                if (!_pendingRequests.TryGetValue(key, out var request))
                    return null;

                _pendingRequests.Remove(key);
                return request;
            }
        }

        /// <summary>
        /// What an Mvx activity does first in OnCreate: makes sure the app's setup ran, then, unless a view model
        /// is set already, takes the one the presenter navigated to (or builds one of the view's view model class).
        /// </summary>
        public static void EnsureViewModel<TActivity>(TActivity activity)
            where TActivity : Activity, IMvxView
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(activity).EnsureInitialized();
            if (activity.ViewModel == null)
                activity.ViewModel = LoadViewModel(TakeRequest(activity.Intent), FindViewModelType(activity.GetType()));
        }

        /// <summary>
        /// The navigated instance, or (for a plain request or a view started without one) a new view model built
        /// through the container and started.
        /// </summary>
        public static IMvxViewModel LoadViewModel(MvxViewModelRequest request, Type fallbackType)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
                return instanceRequest.ViewModelInstance;

            var type = request?.ViewModelType ?? fallbackType;
            if (type == null || type.IsAbstract || type.IsInterface || !typeof(IMvxViewModel).IsAssignableFrom(type))
                return null;

            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(type);
            viewModel.Start();
            viewModel.Initialize();
            return viewModel;
        }

        /// <summary>
        /// The view model class a view shows: the type argument of MvxAppCompatActivity&lt;T&gt;, MvxFragment&lt;T&gt;
        /// or MvxDialogFragment&lt;T&gt;, else the type of its most derived ViewModel property when that is a class.
        /// </summary>
        public static Type FindViewModelType(Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && _genericViews.Contains(type.GetGenericTypeDefinition()))
                {
                    var argument = type.GetGenericArguments()[0];
                    return argument.IsGenericParameter ? null : argument;
                }
            }

            var propertyType = MvxTargetBindingFactoryRegistry.FindProperty(viewType, "ViewModel")?.PropertyType;
            return propertyType != null && propertyType.IsClass && !propertyType.IsAbstract && typeof(IMvxViewModel).IsAssignableFrom(propertyType)
                ? propertyType
                : null;
        }

        /// <summary>
        /// View model type to view type over the given assemblies: from each concrete Mvx view's own presentation
        /// attribute (ViewModelType) or its view model class. A more derived view replaces its base.
        /// </summary>
        public static Dictionary<Type, Type> BuildViewLookup(IEnumerable<Assembly> assemblies)
        {
            var lookup = new Dictionary<Type, Type>();
            foreach (var viewType in assemblies.Distinct().SelectMany(LoadableTypes).Where(IsView))
            {
                var viewModelTypes = viewType.GetCustomAttributes<MvxBasePresentationAttribute>(false)
                                             .Select(a => a.ViewModelType)
                                             .Where(t => t != null)
                                             .ToList();
                var presented = viewType.GetCustomAttributes<MvxBasePresentationAttribute>(false).Any();
                if (viewModelTypes.Count == 0)
                {
                    var viewModelType = FindViewModelType(viewType);
                    if (viewModelType != null)
                        viewModelTypes.Add(viewModelType);
                }

                foreach (var viewModelType in viewModelTypes)
                {
                    // A view with a presentation attribute wins over a tab page of the same view model.
                    if (!lookup.TryGetValue(viewModelType, out var existing) || viewType.IsSubclassOf(existing)
                        || (presented && !existing.GetCustomAttributes<MvxBasePresentationAttribute>(false).Any()))
                        lookup[viewModelType] = viewType;
                }
            }

            return lookup;
        }

        private static bool IsView(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters
                   && typeof(MvvmCross.Views.IMvxView).IsAssignableFrom(type)
                   && (typeof(global::Android.App.Activity).IsAssignableFrom(type) || typeof(global::Android.Support.V4.App.Fragment).IsAssignableFrom(type));
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
