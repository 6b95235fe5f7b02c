// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// View and ViewGroup keep their state (id, tag, visibility, enabled, children, listeners) and raise their
// events; windows hold a content frame; menus are plain lists. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;
using Android.Widget;
using Java.Lang;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = CenterHorizontal | CenterVertical,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    [Flags]
    public enum SoftInput
    {
        AdjustResize = 16,
        AdjustNothing = 48
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2
    }

    public enum FocusSearchDirection
    {
        Up = 33,
        Down = 130
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3
    }

    public enum Keycode
    {
        Back = 4
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        private float _x;
        private float _y;

        public MotionEventActions Action { get; private set; }

        public long EventTime { get; private set; }

        public float RawX => _x;

        public float GetX() => _x;

        public float GetY() => _y;

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent { Action = action, EventTime = eventTime, _x = x, _y = y };
        }
    }

    /// <summary>An activity's or dialog's window: DecorView is the content frame (id android.R.id.content).</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            DecorView = new FrameLayout(context) { Id = Android.Resource.Id.Content };
        }

        public FrameLayout DecorView { get; }

        public Color StatusBarColor { get; private set; }

        public void SetStatusBarColor(Color color) => StatusBarColor = color;

        /// <summary>
        /// This always returns true, even after content is set, where Android refuses a feature
        /// requested once content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;

        public void SetGravity(GravityFlags gravity)
        {
        }

        public void SetLayout(int width, int height)
        {
        }

        internal void SetContentView(View view)
        {
            DecorView.RemoveAllViews();
            if (view != null)
            {
                DecorView.AddView(view);
            }
        }
    }

    public interface IViewParent : IJavaObject
    {
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> _listeners = new List<IOnGlobalLayoutListener>();

        /// <summary>There is no layout pass, so a listener is called once, posted to the UI thread.</summary>
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            _listeners.Add(listener);
            ActivityHost.Post(() =>
            {
                if (_listeners.Contains(listener))
                {
                    listener.OnGlobalLayout();
                }
            });
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener victim) => _listeners.Remove(victim);

        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }
    }

    /// <summary>Applies the end values at once (nothing is drawn) and then runs the end action.</summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;
        private float? _alpha;
        private IRunnable _endAction;
        private bool _done;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
            ActivityHost.Post(Start);
        }

        public ViewPropertyAnimator Alpha(float value)
        {
            _alpha = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration) => this;

        public ViewPropertyAnimator WithEndAction(IRunnable runnable)
        {
            _endAction = runnable;
            return this;
        }

        public void Start()
        {
            if (_done)
            {
                return;
            }

            _done = true;
            if (_alpha.HasValue)
            {
                _view.Alpha = _alpha.Value;
            }

            _endAction?.Run();
        }
    }

    public class View : Java.Lang.Object
    {
        private static View _focused;
        private ViewStates _visibility;
        private bool _enabled = true;
        private bool _selected;
        private IOnTouchListener _touchListener;
        private ViewTreeObserver _viewTreeObserver;
        private IBinder _windowToken;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            Context = context;
            if (attrs == null)
            {
                return;
            }

            // Only id, tag, visibility, enabled and clickable are read from the XML here, and
            // other attributes and defStyleAttr are ignored, where Android applies them all.
            Id = ResourceTable.ResolveId(attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "id"));
            var tag = attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "tag");
            Tag = tag == null ? null : ResourceTable.Resolve(tag);
            _visibility = ParseVisibility(attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "visibility"));
            _enabled = attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "enabled") != "false";
            Clickable = attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "clickable") == "true";
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public Context Context { get; }

        public Resources Resources => Context?.Resources ?? Resources.System;

        public int Id { get; set; }

        public IViewParent Parent { get; internal set; }

        public ViewStates Visibility
        {
            get => _visibility;
            set
            {
                if (_visibility != value)
                {
                    _visibility = value;
                    DispatchVisibilityChanged(this, value);
                }
            }
        }

        /// <summary>Visible itself and through all its parents, in a window that is showing.</summary>
        public bool IsShown => _visibility == ViewStates.Visible && IsAttachedToWindow
            && (Parent == null || ((View)Parent).IsShown && (Parent as ViewGroup)?.ShowsChild(this) != false);

        public bool IsAttachedToWindow { get; private set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public bool Clickable { get; set; }

        public Drawable Background { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public float Alpha { get; set; } = 1f;

        public virtual bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public virtual bool Selected
        {
            get => _selected;
            set => _selected = value;
        }

        public bool SaveEnabled { get; set; } = true;

        public bool IsFocused => _focused == this;

        /// <summary>
        /// With no layout pass, the size is the layout params value clamped at zero, so MatchParent
        /// and WrapContent give 0, where Android gives the laid-out size.
        /// </summary>
        public int Width => Math.Max(LayoutParameters?.Width ?? 0, 0);

        public int Height => Math.Max(LayoutParameters?.Height ?? 0, 0);

        public int MeasuredWidth => Width;

        public int MeasuredHeight => Height;

        public int MeasuredWidthAndState => Width;

        public IBinder WindowToken => IsAttachedToWindow ? _windowToken ??= new Binder() : null;

        public ViewTreeObserver ViewTreeObserver => _viewTreeObserver ??= new ViewTreeObserver();

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id) => id == 0 ? null : FindViewTraversal(id);

        public View FindViewWithTag(Java.Lang.Object tag) => tag == null ? null : FindViewWithTagTraversal(tag);

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void SetBackgroundResource(int resid) => Background = Drawable.FromResource(Resources, resid);

        public void SetOnTouchListener(IOnTouchListener l) => _touchListener = l;

        /// <summary>Clicks even when disabled, as Android's performClick does; touch handling is what checks Enabled.</summary>
        public virtual bool PerformClick()
        {
            var handler = Click;
            handler?.Invoke(this, EventArgs.Empty);
            return handler != null;
        }

        public bool PerformLongClick()
        {
            // The args start handled, so this returns true even with no LongClick handler, where
            // Android returns false when nothing handles the long click.
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return args.Handled;
        }

        public bool DispatchTouchEvent(MotionEvent e)
        {
            // Here the Touch event is raised apart from the touch listener, and even on a disabled
            // view, where in Xamarin.Android the Touch event is set through that same single touch
            // listener.
            if (_touchListener != null && _enabled && _touchListener.OnTouch(this, e))
            {
                return true;
            }

            var args = new TouchEventArgs(false, e);
            Touch?.Invoke(this, args);
            return args.Handled || OnTouchEvent(e);
        }

        /// <summary>
        /// This is always false, so a touch never becomes a click here, where Android's view
        /// handles press and release on a clickable view and calls PerformClick.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public virtual bool OnKeyPreIme([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;

        /// <summary>
        /// OnMeasure is called directly and nothing it decides is kept, where Android throws if
        /// OnMeasure does not record a size with setMeasuredDimension.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        public bool Post(Action action)
        {
            ActivityHost.Post(action);
            return true;
        }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
        }

        public bool RequestFocus()
        {
            // Any view takes focus and true is returned, even if it is disabled, hidden or
            // detached, where Android returns false then. The focused view is one static slot
            // shared by every window.
            if (_focused != this)
            {
                var previous = _focused;
                _focused = this;
                previous?.FocusChange?.Invoke(previous, new FocusChangeEventArgs(false));
                FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            }

            return true;
        }

        public void ClearFocus()
        {
            if (_focused == this)
            {
                _focused = null;
                FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
            }
        }

        /// <summary>
        /// Positions are always zero here, as nothing is laid out, where Android gives the view's
        /// real place.
        /// </summary>
        public float GetY() => 0;

        public void GetLocationOnScreen(int[] location)
        {
            location[0] = 0;
            location[1] = 0;
        }

        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            // The frame is the whole display, with no status bar or keyboard taken off as Android
            // does.
            outRect.Left = 0;
            outRect.Top = 0;
            outRect.Right = Resources.DisplayMetrics.WidthPixels;
            outRect.Bottom = Resources.DisplayMetrics.HeightPixels;
        }

        public void RequestLayout()
        {
        }

        public void Invalidate()
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetFadingEdgeLength(int length)
        {
        }

        public void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        protected virtual void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
        {
        }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
        }

        /// <summary>An android:visibility value ("gone", "invisible", anything else visible).</summary>
        internal static ViewStates ParseVisibility(string value)
        {
            return value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
        }

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => tag.Equals(Tag) ? this : null;

        internal virtual void DispatchAttachedToWindow()
        {
            IsAttachedToWindow = true;
            OnAttachedToWindow();
        }

        internal virtual void DispatchDetachedFromWindow()
        {
            if (_focused == this)
            {
                _focused = null;
            }

            IsAttachedToWindow = false;
            OnDetachedFromWindow();
        }

        internal virtual void DispatchVisibilityChanged(View changedView, ViewStates visibility)
        {
            OnVisibilityChanged(changedView, visibility);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<ChildViewAddedEventArgs> ChildViewAdded;

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        /// <summary>Whether the child is laid out where the parent shows it (a pager shows its current page only).</summary>
        internal virtual bool ShowsChild(View child) => true;

        public void AddView(View child) => AddView(child, -1, child.LayoutParameters ?? GenerateDefaultLayoutParams());

        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
            {
                // Android throws Java.Lang.IllegalStateException here, not
                // InvalidOperationException.
                throw new InvalidOperationException("The specified child already has a parent. You must call RemoveView() on the child's parent first.");
            }

            child.LayoutParameters = @params;
            child.Parent = this;
            // An index past the end adds the child last here, where Android throws an index out of
            // bounds error. A negative index adds it last in both.
            _children.Insert(index < 0 || index > _children.Count ? _children.Count : index, child);
            ChildViewAdded?.Invoke(this, new ChildViewAddedEventArgs(this, child));
            if (IsAttachedToWindow)
            {
                child.DispatchAttachedToWindow();
            }
        }

        public virtual void RemoveView(View view)
        {
            if (!_children.Remove(view))
            {
                return;
            }

            view.Parent = null;
            if (view.IsAttachedToWindow)
            {
                view.DispatchDetachedFromWindow();
            }
        }

        public void RemoveAllViews()
        {
            foreach (var child in _children.ToList())
            {
                RemoveView(child);
            }
        }

        public void ClearDisappearingChildren()
        {
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        protected virtual LayoutParams GenerateDefaultLayoutParams() => CreateLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        /// <summary>
        /// A plain ViewGroup gives MarginLayoutParams here, where Android's base class gives plain
        /// LayoutParams.
        /// </summary>
        internal virtual LayoutParams CreateLayoutParams(int width, int height) => new MarginLayoutParams(width, height);

        /// <summary>Layout params of this group's own kind, read from a child element's layout_* attributes.</summary>
        internal virtual LayoutParams CreateLayoutParams(IAttributeSet attrs)
        {
            string Attr(string name) => attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, name);
            var result = CreateLayoutParams((int)ResourceTable.ParseDimension(Attr("layout_width")), (int)ResourceTable.ParseDimension(Attr("layout_height")));
            if (result is MarginLayoutParams margins)
            {
                var all = (int)ResourceTable.ParseDimension(Attr("layout_margin"));
                margins.SetMargins(
                    (Attr("layout_marginLeft") ?? Attr("layout_marginStart")) is string l ? (int)ResourceTable.ParseDimension(l) : all,
                    Attr("layout_marginTop") is string t ? (int)ResourceTable.ParseDimension(t) : all,
                    (Attr("layout_marginRight") ?? Attr("layout_marginEnd")) is string r ? (int)ResourceTable.ParseDimension(r) : all,
                    Attr("layout_marginBottom") is string b ? (int)ResourceTable.ParseDimension(b) : all);
            }

            return result;
        }

        internal override View FindViewTraversal(int id)
        {
            return base.FindViewTraversal(id) ?? _children.Select(c => c.FindViewTraversal(id)).FirstOrDefault(v => v != null);
        }

        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            return base.FindViewWithTagTraversal(tag) ?? _children.Select(c => c.FindViewWithTagTraversal(tag)).FirstOrDefault(v => v != null);
        }

        internal override void DispatchAttachedToWindow()
        {
            base.DispatchAttachedToWindow();
            foreach (var child in _children.ToList())
            {
                child.DispatchAttachedToWindow();
            }
        }

        internal override void DispatchDetachedFromWindow()
        {
            foreach (var child in _children.ToList())
            {
                child.DispatchDetachedFromWindow();
            }

            base.DispatchDetachedFromWindow();
        }

        internal override void DispatchVisibilityChanged(View changedView, ViewStates visibility)
        {
            base.DispatchVisibilityChanged(changedView, visibility);
            foreach (var child in _children.ToList())
            {
                child.DispatchVisibilityChanged(changedView, visibility);
            }
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams margins)
                {
                    SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
                }
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }

        public class ChildViewAddedEventArgs : EventArgs
        {
            public ChildViewAddedEventArgs(View parent, View child)
            {
                Parent = parent;
                Child = child;
            }

            public View Parent { get; }

            public View Child { get; }
        }
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(string title);

        IMenuItem Add(int groupId, int itemId, int order, string title);

        IMenuItem FindItem(int id);

        IMenuItem GetItem(int index);

        int Size();

        void Clear();
    }

    public interface ISubMenu : IMenu
    {
    }

    public interface IMenuItemOnMenuItemClickListener : IJavaObject
    {
        bool OnMenuItemClick(IMenuItem item);
    }

    public interface IMenuItemOnActionExpandListener : IJavaObject
    {
        bool OnMenuItemActionCollapse(IMenuItem item);

        bool OnMenuItemActionExpand(IMenuItem item);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        int Order { get; }

        bool IsVisible { get; }

        bool HasSubMenu { get; }

        ISubMenu SubMenu { get; }

        ICharSequence TitleFormatted { get; }

        View ActionView { get; }

        bool IsActionViewExpanded { get; }

        IMenuItem SetVisible(bool visible);

        IMenuItem SetIcon(Drawable icon);

        IMenuItem SetTitle(string title);

        IMenuItem SetTitle(ICharSequence title);

        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);

        IMenuItem SetOnActionExpandListener(IMenuItemOnActionExpandListener listener);

        bool ExpandActionView();

        bool CollapseActionView();
    }

    internal class Menu : Java.Lang.Object, ISubMenu
    {
        private readonly List<MenuItem> _items = new List<MenuItem>();

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        /// <summary>
        /// The group id is ignored and items stay in the order added, where Android places them by
        /// their order value.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, order, title);
            _items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id)
        {
            return _items.FirstOrDefault(i => i.ItemId == id)
                ?? _items.Where(i => i.HasSubMenu).Select(i => i.SubMenu.FindItem(id)).FirstOrDefault(i => i != null);
        }

        public IMenuItem GetItem(int index) => _items[index];

        public int Size() => _items.Count;

        public void Clear() => _items.Clear();
    }

    internal class MenuItem : Java.Lang.Object, IMenuItem
    {
        private IMenuItemOnActionExpandListener _expandListener;

        public MenuItem(int itemId, int order, string title)
        {
            ItemId = itemId;
            Order = order;
            TitleFormatted = new Java.Lang.String(title);
        }

        public int ItemId { get; }

        public int Order { get; }

        public bool IsVisible { get; private set; } = true;

        public bool HasSubMenu => SubMenu != null;

        public ISubMenu SubMenu { get; set; }

        public ICharSequence TitleFormatted { get; private set; }

        public View ActionView { get; set; }

        public bool IsActionViewExpanded { get; private set; }

        public Drawable Icon { get; private set; }

        public IMenuItemOnMenuItemClickListener ClickListener { get; private set; }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetIcon(Drawable icon)
        {
            Icon = icon;
            return this;
        }

        public IMenuItem SetTitle(string title) => SetTitle(new Java.Lang.String(title));

        public IMenuItem SetTitle(ICharSequence title)
        {
            TitleFormatted = title;
            return this;
        }

        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener)
        {
            ClickListener = menuItemClickListener;
            return this;
        }

        public IMenuItem SetOnActionExpandListener(IMenuItemOnActionExpandListener listener)
        {
            _expandListener = listener;
            return this;
        }

        public bool ExpandActionView()
        {
            if (ActionView == null || IsActionViewExpanded || _expandListener?.OnMenuItemActionExpand(this) == false)
            {
                return false;
            }

            IsActionViewExpanded = true;
            // The expanded action view shows in the current activity's toolbar, as on the phone.
            (ActivityHost.Current as Android.Support.V7.App.AppCompatActivity)?.SupportToolbar?.AddView(ActionView);
            return true;
        }

        /// <summary>As on the phone, the item's title.</summary>
        public override string ToString() => TitleFormatted?.ToString();

        public bool CollapseActionView()
        {
            if (!IsActionViewExpanded || _expandListener?.OnMenuItemActionCollapse(this) == false)
            {
                return false;
            }

            IsActionViewExpanded = false;
            (ActionView.Parent as ViewGroup)?.RemoveView(ActionView);
            return true;
        }
    }

    /// <summary>Fills a menu from Resources/menu/NAME.xml (items, groups, sub-menus, app:actionViewClass).</summary>
    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context _context;

        public MenuInflater(Context context)
        {
            _context = context;
        }

        public void Inflate(int menuRes, IMenu menu) => AddItems(ResourceTable.LoadXml("Menu", "menu", menuRes), menu);

        private void AddItems(System.Xml.Linq.XElement parent, IMenu menu)
        {
            var android = ResourceTable.AndroidNs;
            foreach (var element in parent.Elements())
            {
                if (element.Name.LocalName == "group")
                {
                    // A group's own attributes, such as its id or visibility, are not applied to
                    // its items here, unlike on Android.
                    AddItems(element, menu);
                    continue;
                }

                if (element.Name.LocalName != "item")
                {
                    continue;
                }

                int.TryParse((string)element.Attribute(android + "orderInCategory"), out var order);
                var item = (MenuItem)menu.Add(0, ResourceTable.ResolveId((string)element.Attribute(android + "id")), order,
                    ResourceTable.Resolve((string)element.Attribute(android + "title")) ?? string.Empty);
                // Icon, showAsAction, enabled and checkable are not read here, where Android
                // applies them from the same element.
                item.SetVisible((string)element.Attribute(android + "visible") != "false");
                var actionViewClass = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "actionViewClass")?.Value;
                if (actionViewClass != null)
                {
                    item.ActionView = LayoutInflater.CreateView(actionViewClass, _context, null);
                }

                var subMenu = element.Element("menu");
                if (subMenu != null)
                {
                    item.SubMenu = new Menu();
                    AddItems(subMenu, item.SubMenu);
                }
            }
        }
    }

    /// <summary>A touch that moves more than a few pixels between down and up is a fling (velocity in px/s), else a tap.</summary>
    public class GestureDetector : Java.Lang.Object
    {
        private const float TouchSlop = 8;
        private readonly IOnGestureListener _listener;
        private MotionEvent _down;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Only Down and Up are handled, so OnScroll, OnLongPress and double taps are never called.
        /// Any move past the slop is a fling whatever its speed, where Android needs a minimum
        /// velocity.
        /// </summary>
        public bool OnTouchEvent(MotionEvent ev)
        {
            switch (ev.Action)
            {
                case MotionEventActions.Down:
                    _down = ev;
                    return _listener.OnDown(ev);
                case MotionEventActions.Up when _down != null
                    && (System.Math.Abs(ev.GetX() - _down.GetX()) > TouchSlop || System.Math.Abs(ev.GetY() - _down.GetY()) > TouchSlop):
                    var seconds = System.Math.Max(ev.EventTime - _down.EventTime, 1) / 1000f;
                    return _listener.OnFling(_down, ev, (ev.GetX() - _down.GetX()) / seconds, (ev.GetY() - _down.GetY()) / seconds);
                case MotionEventActions.Up: return _listener.OnSingleTapUp(ev);
                default: return false;
            }
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);

            bool OnSingleTapUp(MotionEvent e);

            void OnLongPress(MotionEvent e);

            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);

            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;

            public virtual bool OnSingleTapUp(MotionEvent e) => false;

            public virtual bool OnDoubleTap(MotionEvent e) => false;

            public virtual void OnLongPress(MotionEvent e)
            {
            }

            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;

            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
    }

    public class AnimationUtils : Java.Lang.Object
    {
        /// <summary>
        /// The id is not read, so any id gives an empty animation, where Android throws for an id
        /// that is not an animation resource.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;
    }
}
