// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// appcompat activity and action bar, toolbar, search view, recycler view and the AppCompat widgets.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    using Toolbar = Android.Support.V7.Widget.Toolbar;

    /// <summary>
    /// Gives the appcompat, design and constraint widgets just enough behavior to run. The action
    /// bar only records whether it is shown, and the drawer toggle opens and closes the start
    /// drawer of its DrawerLayout when Home is chosen. The search view builds its child views and
    /// forwards typing and suggestion taps. The recycler view creates and binds one holder per item
    /// each time its adapter reports a change, and waits to do so until it is attached to a window.
    /// The other widgets only pass their constructor arguments on or keep what is set on them.
    /// </summary>
    public abstract class ActionBar : Java.Lang.Object
    {
        public abstract bool IsShowing { get; }

        public abstract void Hide();

        public abstract void Show();

        public abstract void SetBackgroundDrawable(Drawable d);

        public abstract void SetDisplayHomeAsUpEnabled(bool showHomeAsUp);

        public abstract void SetDisplayShowHomeEnabled(bool showHome);

        public abstract void SetDisplayShowTitleEnabled(bool showTitle);
    }

    internal sealed class PlainActionBar : ActionBar
    {
        private bool _showing = true;

        public override bool IsShowing => _showing;

        public override void Hide() => _showing = false;

        public override void Show() => _showing = true;

        /// <summary>
        /// The four display setters do nothing here, while the support action bar changes the bar's
        /// background, home button and title.
        /// </summary>
        public override void SetBackgroundDrawable(Drawable d)
        {
        }

        public override void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }

        public override void SetDisplayShowHomeEnabled(bool showHome)
        {
        }

        public override void SetDisplayShowTitleEnabled(bool showTitle)
        {
        }
    }

    public abstract class AppCompatDelegate : Java.Lang.Object
    {
        public static bool CompatVectorFromResourcesEnabled { get; set; }
    }

    public class AppCompatActivity : FragmentActivity
    {
        private ActionBar _supportActionBar;

        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Never null here, because the bar is made on first use; in the support library it is null
        /// while the theme has no action bar and no toolbar has been set.
        /// </summary>
        public ActionBar SupportActionBar => _supportActionBar ??= new PlainActionBar();

        public Toolbar SupportToolbar { get; private set; }

        public void SetSupportActionBar(Toolbar toolbar)
        {
            SupportToolbar = toolbar;
            _supportActionBar = new PlainActionBar();
        }
    }

    /// <summary>The hamburger: on the Home item it opens or closes the start drawer.</summary>
    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        private readonly DrawerLayout _drawerLayout;

        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            _drawerLayout = drawerLayout;
        }

        /// <summary>
        /// The toolbar is ignored here; in the support library, a toggle built with a toolbar also
        /// makes a tap on the toolbar's navigation button toggle the drawer.
        /// </summary>
        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
            : this(activity, drawerLayout, openDrawerContentDescRes, closeDrawerContentDescRes)
        {
        }

        public bool DrawerIndicatorEnabled { get; set; } = true;

        public void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returns false for Home when the drawer is locked closed; the support library still
            // returns true in that case and only leaves the drawer shut.
            if (item?.ItemId != Android.Resource.Id.Home || !DrawerIndicatorEnabled || _drawerLayout.LockMode == DrawerLayout.LockModeLockedClosed)
            {
                return false;
            }

            if (_drawerLayout.IsDrawerOpen((int)GravityFlags.Start))
            {
                _drawerLayout.CloseDrawer((int)GravityFlags.Start);
            }
            else
            {
                _drawerLayout.OpenDrawer((int)GravityFlags.Start);
            }

            return true;
        }

        /// <summary>
        /// SyncState and the drawer callbacks below do nothing here, while the support library's
        /// toggle uses them to draw and animate its hamburger-to-arrow icon.
        /// </summary>
        public void SyncState()
        {
        }

        public virtual void OnDrawerClosed(Android.Views.View drawerView)
        {
        }

        public virtual void OnDrawerOpened(Android.Views.View drawerView)
        {
        }

        public virtual void OnDrawerSlide(Android.Views.View drawerView, float slideOffset)
        {
        }

        public virtual void OnDrawerStateChanged(int newState)
        {
        }
    }
}

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ContentInsetStartWithNavigation { get; set; }

        /// <summary>
        /// Holds the resource id that was passed in, while the library's NavigationIcon is a
        /// Drawable.
        /// </summary>
        public int NavigationIcon { get; private set; }

        public void SetNavigationIcon(int resId) => NavigationIcon = resId;
    }

    public class LinearLayoutCompat : ViewGroup
    {
        public LinearLayoutCompat(Context context) : base(context) { }

        public LinearLayoutCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public LinearLayoutCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected LinearLayoutCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>
    /// Holds the children of the support abc_search_view layout in its order (search_button, search_mag_icon,
    /// search_src_text, search_close_btn, search_go_btn, search_voice_btn); typing in search_src_text raises
    /// QueryTextChange, a tap on a suggestion (PerformCompletion) calls the suggestion listener.
    /// </summary>
    public class SearchView : LinearLayoutCompat
    {
        private AutoCompleteTextView _query;
        private IOnSuggestionListener _suggestionListener;

        public SearchView(Context context) : this(context, null) { }

        public SearchView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public SearchView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            AddView(new AppCompatImageView(context) { Id = ResourceTable.GetOrAddId("search_button") });
            var editFrame = new LinearLayout(context) { Id = ResourceTable.GetOrAddId("search_edit_frame") };
            editFrame.AddView(new AppCompatImageView(context) { Id = ResourceTable.GetOrAddId("search_mag_icon") });
            var plate = new LinearLayout(context) { Id = ResourceTable.GetOrAddId("search_plate") };
            _query = new AutoCompleteTextView(context) { Id = ResourceTable.GetOrAddId("search_src_text") };
            _query.TextChanged += (s, e) => QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, _query.Text));
            // The listener's return value is ignored and OnSuggestionSelect is never called; in
            // the support library, a false return from OnSuggestionClick makes the view launch the
            // suggestion itself.
            _query.ItemClick += (s, e) => _suggestionListener?.OnSuggestionClick(e.Position);
            plate.AddView(_query);
            plate.AddView(new AppCompatImageView(context) { Id = ResourceTable.GetOrAddId("search_close_btn") });
            editFrame.AddView(plate);
            var submitArea = new LinearLayout(context) { Id = ResourceTable.GetOrAddId("submit_area") };
            submitArea.AddView(new AppCompatImageView(context) { Id = ResourceTable.GetOrAddId("search_go_btn") });
            submitArea.AddView(new AppCompatImageView(context) { Id = ResourceTable.GetOrAddId("search_voice_btn") });
            editFrame.AddView(submitArea);
            AddView(editFrame);
        }

        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

        public string QueryHint
        {
            get => _query.Hint;
            set => _query.Hint = value;
        }

        public int InputType
        {
            get => (int)_query.InputType;
            set => _query.InputType = (InputTypes)value;
        }

        public CursorAdapter SuggestionsAdapter
        {
            get => (CursorAdapter)_query.Adapter;
            set => _query.Adapter = value;
        }

        public void SetOnSuggestionListener(IOnSuggestionListener listener) => _suggestionListener = listener;

        public interface IOnSuggestionListener : IJavaObject
        {
            bool OnSuggestionClick(int position);

            bool OnSuggestionSelect(int position);
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText)
            {
                Handled = handled;
                NewText = newText;
            }

            public bool Handled { get; set; }

            public string NewText { get; }
        }
    }

    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context) : base(context) { }

        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AppCompatImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatImageButton : ImageButton
    {
        public AppCompatImageButton(Context context) : base(context) { }

        public AppCompatImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AppCompatImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AppCompatImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context) { }

        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public AppCompatButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context) : base(context) { }

        public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AppCompatCheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public AppCompatCheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatSpinner : Spinner
    {
        public AppCompatSpinner(Context context) : base(context) { }

        public AppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AppCompatSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AppCompatSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>
    /// Holds one child per adapter item (a created and bound view holder), rebuilt when the data changes; as on the
    /// phone, the children are laid out only while the list is attached to a window (else once it is).
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private bool _layoutPending;
        private readonly RecycledViewPool _recycledViewPool = new RecycledViewPool();
        private Adapter _adapter;
        private LayoutManager _layoutManager;

        public RecyclerView(Context context) : base(context) { }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool NestedScrollingEnabled { get; set; } = true;

        public Adapter GetAdapter() => _adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            if (_adapter != null)
            {
                _adapter.DataSetChanged -= OnDataSetChanged;
            }

            _adapter = adapter;
            if (_adapter != null)
            {
                _adapter.DataSetChanged += OnDataSetChanged;
            }

            OnDataSetChanged(this, EventArgs.Empty);
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        /// <summary>
        /// The layout manager is only stored, and items are created whatever it is; the support
        /// RecyclerView lays out no children until one is set.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) => _layoutManager = layout;

        public RecycledViewPool GetRecycledViewPool() => _recycledViewPool;

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            if (_layoutPending)
            {
                Post(() => OnDataSetChanged(this, EventArgs.Empty));
            }
        }

        private void OnDataSetChanged(object sender, EventArgs e)
        {
            _layoutPending = !IsAttachedToWindow;
            if (_layoutPending)
            {
                return;
            }

            // Every holder is dropped and a new one is created and bound for each item. Nothing is
            // reused through the pool and, unlike the support library, creation is not limited to
            // the visible items.
            foreach (var holder in _holders)
            {
                RemoveView(holder.ItemView);
                holder.Owner?.OnViewDetachedFromWindow(holder);
                holder.Owner?.OnViewRecycled(holder);
            }

            _holders.Clear();
            for (var i = 0; i < (_adapter?.ItemCount ?? 0); i++)
            {
                var viewType = _adapter.GetItemViewType(i);
                var holder = _adapter.OnCreateViewHolder(this, viewType);
                holder.Owner = _adapter;
                holder.ItemViewType = viewType;
                holder.AdapterPosition = i;
                _adapter.OnBindViewHolder(holder, i);
                _holders.Add(holder);
                AddView(holder.ItemView);
                _adapter.OnViewAttachedToWindow(holder);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            internal event EventHandler DataSetChanged;

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder)
            {
            }

            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder)
            {
            }

            public virtual void OnViewRecycled(Java.Lang.Object holder)
            {
            }

            public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);

        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            internal Adapter Owner { get; set; }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = -1;

            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public class RecycledViewPool : Java.Lang.Object
        {
            /// <summary>
            /// Empty, since holders are never pooled here.
            /// </summary>
            public void Clear()
            {
            }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        /// <summary>
        /// reverseLayout is ignored here, so items are never reversed.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        public int Orientation { get; set; }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : this(context, spanCount, Vertical, false)
        {
        }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; set; }
    }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : FrameLayout
    {
        public NavigationView(Context context) : base(context) { }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public NavigationView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected NavigationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Support.Constraints
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }

        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        /// <summary>
        /// defStyleRes is dropped here.
        /// </summary>
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr) { }

        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
    }
}
