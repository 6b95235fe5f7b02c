// Replacement of MvvmCross's Android platform (the presenter: activities, fragments and dialogs from their attributes), written from Seldetro's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    /// <summary>
    /// Show finds the view of the request's view model in the view assemblies and reads its presentation
    /// attribute (or asks the view, when it overrides the attribute):
    /// - an activity (MvxActivityPresentation or no attribute) is started through the current activity, the
    ///   request travelling with the intent; "ClearBackStack" in the presentation values clears the task;
    /// - a dialog fragment is shown over the current activity;
    /// - a fragment (MvxFragmentPresentation) replaces the content of FragmentContentId in the activity of
    ///   ActivityHostViewModelType. When that activity is not on screen, the presenter first navigates to the
    ///   host view model and puts the fragment in once the host activity has started. "ClearBackStack" pops
    ///   the host's whole fragment back stack first.
    /// Close finishes the activity, dismisses the dialog or pops (or removes) the fragment showing the view model.
    /// Both run on the UI thread (posted to the host's UI context when called from another thread). Nothing is
    /// drawn, so transition animations are not played.
    /// </summary>
    public class MvxAppCompatViewPresenter : IMvxAndroidViewPresenter
    {
        private const string ClearBackStackKey = "ClearBackStack";

        private readonly Dictionary<Type, Type> _viewLookup;
        private readonly List<PendingFragment> _pendingFragments = new List<PendingFragment>();
        private readonly HashSet<Type> _hostsBeingStarted = new HashSet<Type>();
        private readonly ConditionalWeakTable<Fragment, string> _backStackNames = new ConditionalWeakTable<Fragment, string>();

        public MvxAppCompatViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            AndroidViewAssemblies = androidViewAssemblies.ToList();
            _viewLookup = MvxViewSupport.BuildViewLookup(AndroidViewAssemblies);
        }

        protected IReadOnlyList<Assembly> AndroidViewAssemblies { get; }

        /// <summary>
        /// The view class of a view model: its registered view, else the class named like it without "Model"
        /// (LoginViewModel → LoginView), else the view of its nearest base class.
        /// </summary>
        public virtual Type FindViewType(Type viewModelType)
        {
            if (_viewLookup.TryGetValue(viewModelType, out var viewType))
                return viewType;

            if (viewModelType.Name.EndsWith("Model", StringComparison.Ordinal))
            {
                var viewName = viewModelType.Name.Substring(0, viewModelType.Name.Length - "Model".Length);
                viewType = _viewLookup.Values.FirstOrDefault(v => v.Name == viewName);
                if (viewType != null)
                    return viewType;
            }

            for (var type = viewModelType.BaseType; type != null; type = type.BaseType)
            {
                if (_viewLookup.TryGetValue(type, out viewType))
                    return viewType;
            }

            return null;
        }

        public virtual MvxBasePresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            var viewType = FindViewType(request.ViewModelType) ?? throw NoView(request.ViewModelType);
            return GetPresentationAttribute(request, viewType, out _);
        }

        public Task<bool> Show(MvxViewModelRequest request)
        {
            return OnUiThread(() => ShowCore(request));
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            return OnUiThread(() => Task.FromResult(CloseCore(viewModel)));
        }

        protected virtual async Task<bool> ShowCore(MvxViewModelRequest request)
        {
            var viewType = FindViewType(request.ViewModelType) ?? throw NoView(request.ViewModelType);
            var attribute = GetPresentationAttribute(request, viewType, out var instance);

            if (typeof(DialogFragment).IsAssignableFrom(viewType))
                return ShowDialogFragment(viewType, request, instance);

            if (attribute is MvxFragmentPresentationAttribute fragmentAttribute)
                return await ShowFragment(viewType, fragmentAttribute, request, instance);

            return ShowActivity(viewType, request);
        }

        protected virtual bool CloseCore(IMvxViewModel viewModel)
        {
            // A view model presented as a fragment or activity closes there, not in a dialog its view opened on it.
            var viewType = FindViewType(viewModel.GetType());
            var inDialog = viewType == null || typeof(DialogFragment).IsAssignableFrom(viewType);
            foreach (var activity in ActivityHost.Activities.Reverse().ToList())
            {
                if (activity is FragmentActivity fragmentActivity && CloseFragment(fragmentActivity.SupportFragmentManager, viewModel, inDialog))
                    return true;

                if ((activity as IMvxView)?.ViewModel == viewModel)
                {
                    activity.Finish();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Called by the AppCompat activities when they start or resume: fragments waiting for this host go in.
        /// </summary>
        internal static void OnHostActivityShown(FragmentActivity activity)
        {
            if (Mvx.IoCProvider.TryResolve<IMvxAndroidViewPresenter>(out var presenter))
                (presenter as MvxAppCompatViewPresenter)?.ShowPendingFragments(activity);
        }

        protected virtual bool ShowActivity(Type viewType, MvxViewModelRequest request)
        {
            var context = (Context)ActivityHost.Current ?? Application.Context;
            var intent = new Intent(context, viewType);
            MvxViewSupport.PutRequest(intent, request);
            if (request.PresentationValues?.ContainsKey(ClearBackStackKey) == true)
                intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);

            context.StartActivity(intent);
            return true;
        }

        protected virtual bool ShowDialogFragment(Type viewType, MvxViewModelRequest request, Fragment instance)
        {
            var host = ActivityHost.Current as FragmentActivity
                ?? throw new InvalidOperationException("No activity on screen to show " + viewType.Name + " over");
            var dialog = (DialogFragment)(instance ?? CreateFragment(viewType));
            if (dialog is IMvxView view)
                view.ViewModel = MvxViewSupport.LoadViewModel(request, null);

            dialog.Show(host.SupportFragmentManager, viewType.FullName);
            return true;
        }

        protected virtual async Task<bool> ShowFragment(Type viewType, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request, Fragment instance)
        {
            var hostType = attribute.ActivityHostViewModelType;
            if (ActivityHost.Current is FragmentActivity current && !current.IsFinishing && IsHost(current, hostType))
            {
                PerformShowFragment(current, viewType, attribute, request, instance);
                return true;
            }

            _pendingFragments.Add(new PendingFragment(hostType, viewType, attribute, request, instance));
            var existing = ActivityHost.Activities.LastOrDefault(a => !a.IsFinishing && IsHost(a, hostType));
            if (existing != null)
            {
                var context = (Context)ActivityHost.Current ?? Application.Context;
                context.StartActivity(new Intent(context, existing.GetType()).AddFlags(ActivityFlags.ClearTop));
            }
            else if (hostType != null && _hostsBeingStarted.Add(hostType))
            {
                try
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(hostType);
                }
                finally
                {
                    _hostsBeingStarted.Remove(hostType);
                }
            }

            return true;
        }

        protected virtual void PerformShowFragment(FragmentActivity host, Type viewType, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request, Fragment instance)
        {
            var fragment = instance ?? CreateFragment(viewType);
            if (fragment is IMvxView view)
                view.ViewModel = MvxViewSupport.LoadViewModel(request, null);

            var fragmentManager = host.SupportFragmentManager;
            if (request.PresentationValues?.ContainsKey(ClearBackStackKey) == true)
            {
                while (fragmentManager.BackStackEntryCount > 0 && fragmentManager.PopBackStackImmediate())
                {
                }
            }

            if (!string.IsNullOrEmpty(attribute.PopBackStackImmediateName))
            {
                fragmentManager.PopBackStackImmediate(attribute.PopBackStackImmediateName,
                    attribute.PopBackStackImmediateFlag == MvxPopBackStack.Inclusive ? FragmentManager.PopBackStackInclusive : 0);
            }

            var tag = attribute.Tag ?? viewType.FullName;
            var transaction = fragmentManager.BeginTransaction();
            transaction.Replace(attribute.FragmentContentId, fragment, tag);
            if (attribute.AddToBackStack)
            {
                transaction.AddToBackStack(tag);
                _backStackNames.Remove(fragment);
                _backStackNames.Add(fragment, tag);
            }

            transaction.Commit();
        }

        private MvxBasePresentationAttribute GetPresentationAttribute(MvxViewModelRequest request, Type viewType, out Fragment instance)
        {
            instance = null;
            if (typeof(IMvxOverridePresentationAttribute).IsAssignableFrom(viewType) && typeof(Fragment).IsAssignableFrom(viewType))
            {
                instance = CreateFragment(viewType);
                var overridden = ((IMvxOverridePresentationAttribute)instance).PresentationAttribute(request);
                if (overridden != null)
                    return overridden;
            }

            var attributes = viewType.GetCustomAttributes<MvxBasePresentationAttribute>(true).ToList();
            var attribute = attributes.FirstOrDefault(a => a.ViewModelType == request.ViewModelType)
                ?? attributes.FirstOrDefault(a => a.ViewModelType == null)
                ?? attributes.FirstOrDefault();
            if (attribute != null)
                return attribute;

            return typeof(Fragment).IsAssignableFrom(viewType)
                ? new MvxFragmentPresentationAttribute()
                : (MvxBasePresentationAttribute)new MvxActivityPresentationAttribute();
        }

        private void ShowPendingFragments(FragmentActivity activity)
        {
            foreach (var pending in _pendingFragments.Where(p => IsHost(activity, p.HostType)).ToList())
            {
                _pendingFragments.Remove(pending);
                PerformShowFragment(activity, pending.ViewType, pending.Attribute, pending.Request, pending.Instance);
            }
        }

        private bool CloseFragment(FragmentManager fragmentManager, IMvxViewModel viewModel, bool inDialog)
        {
            foreach (var fragment in fragmentManager.Fragments.Reverse())
            {
                if ((fragment as IMvxView)?.ViewModel == viewModel && (inDialog || !(fragment is DialogFragment)))
                {
                    if (fragment is DialogFragment dialog)
                        dialog.Dismiss();
                    else if (!_backStackNames.TryGetValue(fragment, out var name)
                             || !fragmentManager.PopBackStackImmediate(name, FragmentManager.PopBackStackInclusive))
                        fragmentManager.BeginTransaction().Remove(fragment).Commit();

                    return true;
                }

                if (CloseFragment(fragment.ChildFragmentManager, viewModel, inDialog))
                    return true;
            }

            return false;
        }

        private static Task<bool> OnUiThread(Func<Task<bool>> action)
        {
            var ui = ActivityHost.UiContext;
            if (ui == null || SynchronizationContext.Current == ui)
                return action();

            var completion = new TaskCompletionSource<bool>();
            ui.Post(async _ =>
            {
                try
                {
                    completion.SetResult(await action());
                }
                catch (Exception e)
                {
                    completion.SetException(e);
                }
            }, null);
            return completion.Task;
        }

        private static bool IsHost(Activity activity, Type hostViewModelType)
        {
            return hostViewModelType == null || hostViewModelType.IsInstanceOfType((activity as IMvxView)?.ViewModel);
        }

        private static Fragment CreateFragment(Type viewType)
        {
            return (Fragment)Activator.CreateInstance(viewType);
        }

        private static Exception NoView(Type viewModelType)
        {
            return new InvalidOperationException("No view found for " + viewModelType.FullName + " in the view assemblies");
        }

        private sealed class PendingFragment
        {
            public PendingFragment(Type hostType, Type viewType, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request, Fragment instance)
            {
                HostType = hostType;
                ViewType = viewType;
                Attribute = attribute;
                Request = request;
                Instance = instance;
            }

            public Type HostType { get; }

            public Type ViewType { get; }

            public MvxFragmentPresentationAttribute Attribute { get; }

            public MvxViewModelRequest Request { get; }

            public Fragment Instance { get; }
        }
    }
}
