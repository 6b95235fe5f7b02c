// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// support v4 pager, drawer and compat helpers. The pager shows the fragment of its current page.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public abstract class PagerAdapter : Java.Lang.Object
    {
        protected PagerAdapter()
        {
        }

        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal event EventHandler DataSetChanged;

        public abstract int Count { get; }

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException();

        /// <summary>
        /// This stub's default does nothing, unlike the support library, whose default DestroyItem
        /// throws UnsupportedOperationException when it is not overridden.
        /// </summary>
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
        }

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Shows the current page only (InstantiateItem), once it is in a window.</summary>
    public class ViewPager : ViewGroup
    {
        private readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        private PagerAdapter _adapter;
        private int _currentItem;
        private Java.Lang.Object _shown;
        private int _shownPosition = -1;

        public ViewPager(Context context) : base(context) { }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ViewPager(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                DestroyShown();
                if (_adapter != null)
                {
                    _adapter.DataSetChanged -= OnDataSetChanged;
                }

                _adapter = value;
                _currentItem = 0;
                if (_adapter != null)
                {
                    _adapter.DataSetChanged += OnDataSetChanged;
                }

                Populate();
            }
        }

        /// <summary>
        /// This value is stored but never read. Only the current page is instantiated, where the
        /// real ViewPager keeps this many pages alive on each side of it.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        public int CurrentItem
        {
            get => _currentItem;
            set => SetCurrentItem(value, true);
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            item = Math.Max(0, Math.Min(item, (_adapter?.Count ?? 1) - 1));
            var changed = item != _currentItem;
            _currentItem = item;
            Populate();
            if (changed)
            {
                foreach (var listener in _listeners.ToList())
                {
                    // Only OnPageSelected is raised here. OnPageScrolled and
                    // OnPageScrollStateChanged never fire, because pages switch without any
                    // scrolling.
                    listener.OnPageSelected(item);
                }
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Remove(listener);

        internal override void DispatchAttachedToWindow()
        {
            base.DispatchAttachedToWindow();
            Populate();
        }

        private void OnDataSetChanged(object sender, EventArgs e)
        {
            if (_currentItem >= _adapter.Count)
            {
                DestroyShown();
                _currentItem = Math.Max(0, _adapter.Count - 1);
            }

            Populate();
        }

        /// <summary>As on the phone, a page view left from an earlier adapter (a restored fragment) is not laid out.</summary>
        internal override bool ShowsChild(Android.Views.View child) => !(_shown is Android.Support.V4.App.Fragment page) || page.View == child;

        private void Populate()
        {
            if (!IsAttachedToWindow || _adapter == null || _adapter.Count == 0 || (_shown != null && _shownPosition == _currentItem))
            {
                return;
            }

            DestroyShown();
            if (Id == 0)
            {
                Id = ResourceTable.GetOrAddId("viewpager_" + Handle);
            }

            _shownPosition = _currentItem;
            _shown = _adapter.InstantiateItem(this, _currentItem);
        }

        private void DestroyShown()
        {
            if (_shown != null)
            {
                var shown = _shown;
                _shown = null;
                _adapter.DestroyItem(this, _shownPosition, shown);
            }
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    /// <summary>Keeps which drawers are open and tells its drawer listeners.</summary>
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;

        private readonly List<View> _open = new List<View>();
        private readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public DrawerLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int LockMode { get; private set; }

        public void AddDrawerListener(IDrawerListener listener) => _listeners.Add(listener);

        public void OpenDrawer(View drawerView)
        {
            if (drawerView != null && !_open.Contains(drawerView))
            {
                _open.Add(drawerView);
                // Drawers open and close at once here, and OnDrawerSlide and OnDrawerStateChanged
                // are never raised, where the real DrawerLayout reports the slide and each state
                // change.
                _listeners.ToList().ForEach(l => l.OnDrawerOpened(drawerView));
            }
        }

        /// <summary>
        /// A gravity with no drawer child gives null, so nothing happens here or in CloseDrawer by
        /// gravity. The real DrawerLayout throws IllegalArgumentException in that case.
        /// </summary>
        public void OpenDrawer(int gravity) => OpenDrawer(FindDrawer(gravity));

        public void CloseDrawer(View drawerView)
        {
            if (_open.Remove(drawerView))
            {
                _listeners.ToList().ForEach(l => l.OnDrawerClosed(drawerView));
            }
        }

        public void CloseDrawer(int gravity) => CloseDrawer(FindDrawer(gravity));

        public void CloseDrawers() => _open.ToList().ForEach(CloseDrawer);

        public bool IsDrawerOpen(View drawer) => _open.Contains(drawer);

        public bool IsDrawerOpen(int drawerGravity) => _open.Contains(FindDrawer(drawerGravity));

        public void SetDrawerLockMode(int lockMode)
        {
            LockMode = lockMode;
            if (lockMode == LockModeLockedClosed)
            {
                CloseDrawers();
            }
        }

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        internal override ViewGroup.LayoutParams CreateLayoutParams(IAttributeSet attrs)
        {
            var result = (LayoutParams)base.CreateLayoutParams(attrs);
            var gravity = attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "layout_gravity");
            result.Gravity = gravity == "start" || gravity == "left" ? (int)GravityFlags.Start
                : gravity == "end" || gravity == "right" ? (int)GravityFlags.End
                : 0;
            return result;
        }

        /// <summary>The child laid out at that edge (start/left or end/right).</summary>
        private View FindDrawer(int gravity)
        {
            var isEnd = gravity == (int)GravityFlags.End || gravity == (int)GravityFlags.Right;
            return Enumerable.Range(0, ChildCount).Select(GetChildAt)
                .FirstOrDefault(c => c.LayoutParameters is LayoutParams p && p.Gravity != 0 && (p.Gravity == (int)GravityFlags.End) == isEnd);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public int Gravity { get; set; }
        }

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);

            void OnDrawerOpened(View drawerView);

            void OnDrawerSlide(View drawerView, float slideOffset);

            void OnDrawerStateChanged(int newState);
        }
    }

    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Raised when the finger pulls the content down (a touch moving down more than 100 px).</summary>
        public event EventHandler Refresh;

        public bool Refreshing { get; set; }

        private float? _downY;

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                _downY = e.GetY();
                return true;
            }

            if (e.Action == MotionEventActions.Up && e.GetY() - _downY > 100)
            {
                Refreshing = true;
                Refresh?.Invoke(this, EventArgs.Empty);
            }

            _downY = null;
            return true;
        }
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);

        public static Drawable GetDrawable(Context context, int id) => Drawable.FromResource(context.Resources, id);
    }
}
