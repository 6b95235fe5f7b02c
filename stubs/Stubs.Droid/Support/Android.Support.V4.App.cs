// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// support fragments. A committed transaction runs at once: the fragment's view is put in its container
// (found by id in the activity, or in the parent fragment's view) and its lifecycle calls follow the
// activity's. Dialog fragments show their view in a Dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentActivity : Activity
    {
        private FragmentManagerImpl _supportFragmentManager;

        public FragmentActivity()
        {
        }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentManager SupportFragmentManager => Manager;

        private FragmentManagerImpl Manager => _supportFragmentManager ??= new FragmentManagerImpl(this, null);

        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
            {
                base.OnBackPressed();
            }
        }

        internal override void DispatchState(int state) => Manager.DispatchState(state);

        internal override void DispatchCreateOptionsMenu(IMenu menu) => Manager.DispatchCreateOptionsMenu(menu, MenuInflater);

        internal override bool DispatchOptionsItemSelected(IMenuItem item) => Manager.DispatchOptionsItemSelected(item);
    }

    public class Fragment : Java.Lang.Object
    {
        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int ViewCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;

        private FragmentManagerImpl _childFragmentManager;

        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal int State { get; set; }

        internal FragmentManagerImpl Manager { get; set; }

        internal bool InBackStack { get; set; }

        public FragmentActivity Activity => Manager?.Activity;

        public Context Context => Activity;

        /// <summary>
        /// With no activity this stub falls back to the system resources, where the support
        /// library's Fragment throws IllegalStateException for a fragment that is not attached to a
        /// context.
        /// </summary>
        public Resources Resources => Activity?.Resources ?? Resources.System;

        public FragmentManager FragmentManager => Manager;

        public FragmentManager ChildFragmentManager => _childFragmentManager ??= new FragmentManagerImpl(null, this);

        internal FragmentManagerImpl ChildManagerIfAny => _childFragmentManager;

        public Fragment ParentFragment => Manager?.ParentFragment;

        public bool HasOptionsMenu { get; set; }

        public View View { get; internal set; }

        public int Id { get; internal set; }

        public string Tag { get; internal set; }

        public Bundle Arguments { get; set; }

        public bool IsAdded => Manager != null && Manager.IsAdded(this);

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual void OnPrepareOptionsMenu(IMenu menu)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        /// <summary>Creates the view through OnCreateView and puts it in its container.</summary>
        internal virtual void PerformCreateView(ViewGroup container)
        {
            // The lifecycle here always passes null as savedInstanceState and has no
            // OnActivityCreated step, because this stub saves no fragment state; the support
            // library passes the saved bundle when a fragment is re-created.
            View = OnCreateView(LayoutInflater.From(Activity), container, null);
            if (View != null)
            {
                container?.AddView(View);
                OnViewCreated(View, null);
            }
        }

        internal virtual void PerformDestroyView()
        {
            OnDestroyView();
            if (View?.Parent is ViewGroup parent)
            {
                parent.RemoveView(View);
            }

            View = null;
        }

        internal virtual void PerformStart() => OnStart();

        internal virtual void PerformStop() => OnStop();
    }

    public class DialogFragment : Fragment
    {
        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Dialog Dialog { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity, 0);

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public virtual int Show(FragmentTransaction transaction, string tag) => transaction.Add(this, tag).Commit();

        /// <summary>
        /// Dismiss and DismissAllowingStateLoss behave the same here, because this stub's Commit
        /// never checks for saved state; in the support library, Dismiss throws
        /// IllegalStateException once OnSaveInstanceState has run.
        /// </summary>
        public virtual void Dismiss() => DismissAllowingStateLoss();

        /// <summary>The dialog's own dismissal (back, a touch outside, Dismiss) ends here, not in Dismiss, as on Android.</summary>
        public virtual void OnDismiss(IDialogInterface dialog) => DismissAllowingStateLoss();

        public void DismissAllowingStateLoss()
        {
            if (Manager != null && Manager.IsAdded(this))
            {
                Manager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
            }
        }

        internal override void PerformCreateView(ViewGroup container)
        {
            Dialog = OnCreateDialog(null);
            Dialog.DismissEvent += OnDialogDismissed;
            base.PerformCreateView(null);
            if (View != null)
            {
                Dialog.SetContentView(View);
            }
        }

        internal override void PerformStart()
        {
            base.PerformStart();
            Dialog?.Show();
        }

        internal override void PerformStop()
        {
            base.PerformStop();
            Dialog?.Hide();
        }

        internal override void PerformDestroyView()
        {
            if (Dialog != null)
            {
                Dialog.DismissEvent -= OnDialogDismissed;
                Dialog.Dismiss();
            }

            base.PerformDestroyView();
            Dialog = null;
        }

        private void OnDialogDismissed(object sender, EventArgs e) => OnDismiss(Dialog);
    }

    public abstract class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        public abstract IList<Fragment> Fragments { get; }

        public abstract int BackStackEntryCount { get; }

        public abstract FragmentTransaction BeginTransaction();

        public abstract Fragment FindFragmentByTag(string tag);

        public abstract bool PopBackStackImmediate();

        public abstract bool PopBackStackImmediate(string name, int flags);

        public abstract void AddOnBackStackChangedListener(IOnBackStackChangedListener listener);

        public abstract void RemoveOnBackStackChangedListener(IOnBackStackChangedListener listener);

        public interface IOnBackStackChangedListener : IJavaObject
        {
            void OnBackStackChanged();
        }
    }

    public abstract class FragmentTransaction : Java.Lang.Object
    {
        public const int TransitNone = 0;
        public const int TransitFragmentNone = 0;

        public abstract FragmentTransaction Add(Fragment fragment, string tag);

        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment);

        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);

        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment);

        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag);

        public abstract FragmentTransaction Remove(Fragment fragment);

        public abstract FragmentTransaction AddToBackStack(string name);

        public abstract FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit);

        public abstract int Commit();

        public abstract int CommitAllowingStateLoss();

        public abstract void CommitNowAllowingStateLoss();
    }

    /// <summary>Swipe pages: the pager asks for the fragment of the page it shows.</summary>
    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _fragmentManager;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            _fragmentManager = fm;
        }

        protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            // Each page is committed at once, and GetItem is called every time. The support
            // library caches fragments by position, batches the transaction until FinishUpdate and
            // restores a page's saved state.
            _fragmentManager.BeginTransaction().Add(container.Id, fragment).CommitNowAllowingStateLoss();
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
            // No state is kept for the removed page, where the support library saves each removed
            // fragment's state so that it can be restored when the position comes back.
            _fragmentManager.BeginTransaction().Remove((Fragment)item).CommitNowAllowingStateLoss();
        }
    }

    internal sealed class FragmentManagerImpl : FragmentManager
    {
        private readonly FragmentActivity _activity;
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<BackStackRecord> _backStack = new List<BackStackRecord>();
        private readonly List<IOnBackStackChangedListener> _listeners = new List<IOnBackStackChangedListener>();
        private int _state;
        private int _commitId;

        public FragmentManagerImpl(FragmentActivity activity, Fragment parent)
        {
            _activity = activity;
            ParentFragment = parent;
            if (parent != null)
            {
                _state = parent.State;
            }
        }

        public FragmentActivity Activity => _activity ?? ParentFragment?.Activity;

        public Fragment ParentFragment { get; }

        public override IList<Fragment> Fragments => _added.ToList();

        public override int BackStackEntryCount => _backStack.Count;

        public bool IsAdded(Fragment fragment) => _added.Contains(fragment);

        public override FragmentTransaction BeginTransaction() => new BackStackRecord(this);

        public override Fragment FindFragmentByTag(string tag)
        {
            return _added.LastOrDefault(f => f.Tag == tag)
                ?? _backStack.SelectMany(r => r.Removed).LastOrDefault(f => f.Tag == tag);
        }

        public override bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0)
            {
                return false;
            }

            Pop(_backStack.Count - 1);
            return true;
        }

        /// <summary>Pops down to the entry named name (and that entry too with PopBackStackInclusive); null pops one.</summary>
        public override bool PopBackStackImmediate(string name, int flags)
        {
            var index = name == null ? _backStack.Count - 1 : _backStack.FindLastIndex(r => r.Name == name);
            if (index < 0)
            {
                return false;
            }

            if (name != null && (flags & PopBackStackInclusive) == 0)
            {
                index++;
            }

            if (index >= _backStack.Count)
            {
                return false;
            }

            Pop(index);
            return true;
        }

        public override void AddOnBackStackChangedListener(IOnBackStackChangedListener listener) => _listeners.Add(listener);

        public override void RemoveOnBackStackChangedListener(IOnBackStackChangedListener listener) => _listeners.Remove(listener);

        public void DispatchState(int state)
        {
            _state = state;
            foreach (var fragment in _added.ToList())
            {
                MoveToState(fragment, state);
            }
        }

        public void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (var fragment in _added.Where(f => f.State >= Fragment.Created).ToList())
            {
                if (fragment.HasOptionsMenu)
                {
                    fragment.OnCreateOptionsMenu(menu, inflater);
                    // OnPrepareOptionsMenu runs right after OnCreateOptionsMenu here. The support
                    // library dispatches the prepare pass separately, each time the menu is about
                    // to be shown.
                    fragment.OnPrepareOptionsMenu(menu);
                }

                fragment.ChildManagerIfAny?.DispatchCreateOptionsMenu(menu, inflater);
            }
        }

        public bool DispatchOptionsItemSelected(IMenuItem item)
        {
            return _added.ToList().Any(f => f.HasOptionsMenu && f.OnOptionsItemSelected(item)
                || f.ChildManagerIfAny?.DispatchOptionsItemSelected(item) == true);
        }

        internal int Execute(BackStackRecord record)
        {
            foreach (var op in record.Ops)
            {
                switch (op.Kind)
                {
                    case OpKind.Add:
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case OpKind.Replace:
                        // A fragment that replaces itself stays as it is, its view kept (Android drops that op).
                        foreach (var old in _added.Where(f => f.Id == op.ContainerId && op.ContainerId != 0 && f != op.Fragment).ToList())
                        {
                            record.Removed.Add(old);
                            RemoveFragment(old, record.IsAddToBackStack);
                        }

                        if (!_added.Contains(op.Fragment))
                            AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case OpKind.Remove:
                        record.Removed.Add(op.Fragment);
                        RemoveFragment(op.Fragment, record.IsAddToBackStack);
                        break;
                }
            }

            if (record.IsAddToBackStack)
            {
                _backStack.Add(record);
                BackStackChanged();
            }

            InvalidateMenuFor(record);
            // Every commit returns the next value of this counter. In the support library, Commit
            // returns the back stack entry's index only after AddToBackStack, and a negative
            // number otherwise.
            return ++_commitId;
        }

        private void Pop(int index)
        {
            var popped = _backStack.Skip(index).Reverse().ToList();
            foreach (var record in popped)
            {
                _backStack.Remove(record);
                foreach (var op in record.Ops.Where(o => o.Kind != OpKind.Remove))
                {
                    RemoveFragment(op.Fragment, false);
                }

                foreach (var removed in record.Removed)
                {
                    AddFragment(removed, removed.Id, removed.Tag);
                }
            }

            BackStackChanged();
            foreach (var record in popped)
            {
                InvalidateMenuFor(record);
            }
        }

        private void InvalidateMenuFor(BackStackRecord record)
        {
            if (record.Ops.Any(o => o.Fragment.HasOptionsMenu) || record.Removed.Any(f => f.HasOptionsMenu))
            {
                Activity?.InvalidateOptionsMenu();
            }
        }

        private void BackStackChanged()
        {
            foreach (var listener in _listeners.ToList())
            {
                listener.OnBackStackChanged();
            }
        }

        private void AddFragment(Fragment fragment, int containerId, string tag)
        {
            if (_added.Contains(fragment))
            {
                throw new InvalidOperationException("Fragment already added: " + fragment.GetType().Name);
            }

            fragment.Manager = this;
            fragment.Id = containerId;
            fragment.Tag = tag ?? fragment.Tag;
            fragment.InBackStack = false;
            _added.Add(fragment);
            MoveToState(fragment, _state);
        }

        private void RemoveFragment(Fragment fragment, bool keepForBackStack)
        {
            if (!_added.Remove(fragment))
            {
                return;
            }

            fragment.InBackStack = keepForBackStack;
            MoveToState(fragment, keepForBackStack ? Fragment.Created : Fragment.Initializing);
        }

        private ViewGroup FindContainer(Fragment fragment)
        {
            if (fragment.Id == 0)
            {
                return null;
            }

            var root = ParentFragment != null ? ParentFragment.View : Activity?.Window.DecorView;
            return root?.FindViewById(fragment.Id) as ViewGroup ?? throw new ArgumentException(
                $"No view found for id 0x{fragment.Id:X8} ({ResourceTable.GetName("Id", fragment.Id)}) for fragment {fragment.GetType().Name}");
        }

        private void MoveToState(Fragment fragment, int target)
        {
            while (fragment.State < target)
            {
                switch (fragment.State)
                {
                    case Fragment.Initializing:
                        fragment.OnAttach(Activity);
                        fragment.OnCreate(null);
                        break;
                    case Fragment.Created:
                        fragment.PerformCreateView(FindContainer(fragment));
                        break;
                    case Fragment.ViewCreated:
                        fragment.PerformStart();
                        break;
                    case Fragment.Started:
                        fragment.OnResume();
                        break;
                }

                fragment.State++;
                fragment.ChildManagerIfAny?.DispatchState(fragment.State);
            }

            while (fragment.State > target)
            {
                fragment.ChildManagerIfAny?.DispatchState(fragment.State - 1);
                switch (fragment.State)
                {
                    case Fragment.Resumed:
                        fragment.OnPause();
                        break;
                    case Fragment.Started:
                        fragment.PerformStop();
                        break;
                    case Fragment.ViewCreated:
                        fragment.PerformDestroyView();
                        break;
                    case Fragment.Created:
                        fragment.OnDestroy();
                        fragment.OnDetach();
                        break;
                }

                fragment.State--;
            }

            if (fragment.State == Fragment.Initializing && !_added.Contains(fragment) && !fragment.InBackStack)
            {
                fragment.Manager = null;
            }
        }
    }

    internal enum OpKind
    {
        Add,
        Replace,
        Remove
    }

    internal sealed class BackStackRecord : FragmentTransaction
    {
        private readonly FragmentManagerImpl _manager;
        private bool _committed;

        public BackStackRecord(FragmentManagerImpl manager)
        {
            _manager = manager;
        }

        public List<(OpKind Kind, int ContainerId, Fragment Fragment, string Tag)> Ops { get; } = new List<(OpKind, int, Fragment, string)>();

        public List<Fragment> Removed { get; } = new List<Fragment>();

        public bool IsAddToBackStack { get; private set; }

        public string Name { get; private set; }

        public override FragmentTransaction Add(Fragment fragment, string tag) => Op(OpKind.Add, 0, fragment, tag);

        public override FragmentTransaction Add(int containerViewId, Fragment fragment) => Op(OpKind.Add, containerViewId, fragment, null);

        public override FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(OpKind.Add, containerViewId, fragment, tag);

        public override FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op(OpKind.Replace, containerViewId, fragment, null);

        public override FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(OpKind.Replace, containerViewId, fragment, tag);

        public override FragmentTransaction Remove(Fragment fragment) => Op(OpKind.Remove, fragment.Id, fragment, null);

        public override FragmentTransaction AddToBackStack(string name)
        {
            IsAddToBackStack = true;
            Name = name;
            return this;
        }

        /// <summary>
        /// The animations are ignored here, while the support library plays them on enter, exit and
        /// pop.
        /// </summary>
        public override FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

        public override int Commit()
        {
            if (_committed)
            {
                throw new InvalidOperationException("commit already called");
            }

            _committed = true;
            var id = 0;
            // The transaction runs before Commit returns, unlike the support library, which only
            // schedules it on the main thread for later; the fragment changes can therefore be
            // seen right after Commit.
            ActivityHost.RunOnUiThread(() => id = _manager.Execute(this));
            return id;
        }

        public override int CommitAllowingStateLoss() => Commit();

        public override void CommitNowAllowingStateLoss() => Commit();

        private FragmentTransaction Op(OpKind kind, int containerId, Fragment fragment, string tag)
        {
            Ops.Add((kind, containerId, fragment, tag));
            return this;
        }
    }
}
