// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// the widgets keep their state (text, checked, adapter, selection) and raise their events. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    [Flags]
    public enum CursorAdapterFlags
    {
        None = 0,
        AutoRequery = 1,
        RegisterContentObserver = 2
    }

    public enum LayoutRules
    {
        AlignParentLeft = 9,
        AlignParentRight = 11,
        CenterHorizontal = 14,
        CenterVertical = 15
    }

    public interface IInputFilter : IJavaObject
    {
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max)
        {
            Max = max;
        }

        public int Max { get; }
    }

    public class TextView : View
    {
        private string _text = string.Empty;
        private IInputFilter[] _filters = new IInputFilter[0];

        public TextView(Context context) : base(context) { }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            _text = ResourceTable.Resolve(attrs?.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "text")) ?? string.Empty;
            Hint = ResourceTable.Resolve(attrs?.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "hint"));
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        /// <summary>Setting a different text raises TextChanged and AfterTextChanged (length filters applied).</summary>
        public string Text
        {
            get => _text;
            set
            {
                value ??= string.Empty;
                var max = _filters.OfType<InputFilterLengthFilter>().Select(f => f.Max).DefaultIfEmpty(int.MaxValue).Min();
                value = value.Length > max ? value.Substring(0, max) : value;
                if (value == _text)
                {
                    return;
                }

                var before = _text;
                _text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, before.Length, value.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new SpannableStringBuilder(value)));
            }
        }

        public ICharSequence TextFormatted
        {
            get => new Java.Lang.String(_text);
            set => Text = value?.ToString();
        }

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public float TextSize { get; set; } = 14f;

        public Typeface Typeface { get; set; }

        public int CurrentTextColor { get; private set; } = Color.Black;

        public InputTypes InputType { get; set; } = InputTypes.ClassText;

        public ImeAction ImeOptions { get; set; }

        public void SetTextColor(Color color) => CurrentTextColor = color;

        /// <summary>
        /// The style argument is ignored and only the typeface is stored, unlike Android, which
        /// also applies the requested style, such as bold or italic.
        /// </summary>
        public void SetTypeface(Typeface tf, [GeneratedEnum] TypefaceStyle style) => Typeface = tf;

        public void SetTextSize([GeneratedEnum] ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);

        /// <summary>
        /// The body is empty, so the text keeps its line settings, unlike Android, where passing
        /// true limits the view to one line.
        /// </summary>
        public void SetSingleLine(bool singleLine)
        {
        }

        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];

        /// <summary>What the keyboard's action key (Next, Done...) does: raises EditorAction.</summary>
        public void OnEditorAction([GeneratedEnum] ImeAction actionCode) => EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode));

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId)
            {
                Handled = handled;
                ActionId = actionId;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public int Threshold { get; set; } = 2;

        public BaseAdapter Adapter { get; set; }

        /// <summary>What a tap on the n-th suggestion does: raises ItemClick.</summary>
        public void PerformCompletion(int position)
        {
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, Adapter?.GetItemId(position) ?? position));
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context) : base(context) { }

        protected CompoundButton(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            _checked = attrs?.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "checked") == "true";
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            var src = attrs?.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "src");
            if (src != null)
            {
                Drawable = Drawable.FromResource(Resources, ResourceTable.ResolveId(src));
            }
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }

        public Color? ColorFilter { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetImageResource(int resId) => Drawable = Drawable.FromResource(Resources, resId);

        public void SetColorFilter(Color color) => ColorFilter = color;

        /// <summary>
        /// The mode argument is ignored and only the colour is kept, unlike Android, which blends
        /// the colour using the given PorterDuff mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Orientation = attrs?.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "orientation") == "vertical"
                ? Orientation.Vertical
                : Orientation.Horizontal;
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; }

        public float WeightSum { get; set; } = -1f;

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        internal override ViewGroup.LayoutParams CreateLayoutParams(IAttributeSet attrs)
        {
            var result = (LayoutParams)base.CreateLayoutParams(attrs);
            float.TryParse(attrs.GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "layout_weight"),
                System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var weight);
            result.Weight = weight;
            return result;
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams p) : base(p)
            {
                Weight = (p as LayoutParams)?.Weight ?? 0;
            }

            public float Weight { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : MarginLayoutParams
        {
            private readonly List<LayoutRules> _rules = new List<LayoutRules>();

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public void AddRule(LayoutRules verb) => _rules.Add(verb);
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Nothing scrolls, and the result is always true, unlike Android, which moves to the top
        /// or bottom and reports whether the request was handled.
        /// </summary>
        public bool FullScroll([GeneratedEnum] FocusSearchDirection direction) => true;
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>Show() puts the toast in ActivityHost.LastToast.</summary>
    public class Toast : Java.Lang.Object
    {
        public Toast(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public View View { get; set; }

        public ToastLength Duration { get; set; }

        /// <summary>
        /// The body is empty, so the gravity and offsets are dropped, unlike Android, where they
        /// set where the toast appears on screen.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public virtual void Show() => ActivityHost.LastToast = this;
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal event EventHandler DataSetChanged;

        public abstract int Count { get; }

        public virtual int ViewTypeCount => 1;

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual int GetItemViewType(int position) => 0;

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract class CursorAdapter : BaseAdapter
    {
        /// <summary>
        /// The flags argument is ignored, so no content observer is registered and no automatic
        /// requery happens, unlike Android, where the flags turn these on.
        /// </summary>
        protected CursorAdapter(Context context, ICursor c, int flags)
        {
            Context = context;
            Cursor = c;
        }

        protected CursorAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected Context Context { get; }

        public ICursor Cursor { get; private set; }

        public override int Count => Cursor?.Count ?? 0;

        public override Java.Lang.Object GetItem(int position) => Cursor != null && Cursor.MoveToPosition(position) ? (Java.Lang.Object)Cursor : null;

        /// <summary>
        /// The position is returned as the id, unlike Android, which reads the id from the cursor's
        /// _id column.
        /// </summary>
        public override long GetItemId(int position) => position;

        /// <summary>
        /// The old cursor is replaced without being closed, unlike Android, where ChangeCursor
        /// closes the previous cursor.
        /// </summary>
        public void ChangeCursor(ICursor cursor)
        {
            Cursor = cursor;
            NotifyDataSetChanged();
        }
    }

    public class SimpleCursorAdapter : CursorAdapter
    {
        private readonly int _layout;

        /// <summary>
        /// The from and to arrays are ignored, so no cursor column is ever bound to a view.
        /// </summary>
        public SimpleCursorAdapter(Context context, int layout, ICursor c, string[] from, int[] to, int flags) : base(context, c, flags)
        {
            _layout = layout;
        }

        public SimpleCursorAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The row is inflated or reused but never filled, unlike Android, which copies the mapped
        /// cursor columns into the row's views.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return convertView ?? LayoutInflater.From(Context ?? parent.Context).Inflate(_layout, parent, false);
        }
    }

    /// <summary>Keeps its adapter, raises ItemClick / ItemSelected.</summary>
    public abstract class AdapterView : ViewGroup
    {
        private BaseAdapter _adapter;

        protected AdapterView(Context context) : base(context) { }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public int SelectedItemPosition { get; private set; } = -1;

        public virtual BaseAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.DataSetChanged -= OnDataSetChanged;
                }

                _adapter = value;
                if (_adapter != null)
                {
                    _adapter.DataSetChanged += OnDataSetChanged;
                }

                OnDataSetChanged(this, EventArgs.Empty);
            }
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            var handler = ItemClick;
            handler?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return handler != null;
        }

        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, _adapter?.GetItemId(position) ?? position));
        }

        internal virtual void OnDataSetChanged(object sender, EventArgs e)
        {
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
            }
        }
    }

    /// <summary>Holds one child row per adapter item, rebuilt whenever the adapter's data changes.</summary>
    public class AbsListView : AdapterView
    {
        public AbsListView(Context context) : base(context) { }

        public AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// One row is built for every adapter item at once, and null is always passed as
        /// convertView, unlike Android, which creates only the visible rows and recycles them.
        /// </summary>
        internal override void OnDataSetChanged(object sender, EventArgs e)
        {
            RemoveAllViews();
            for (var i = 0; i < (Adapter?.Count ?? 0); i++)
            {
                AddView(Adapter.GetView(i, null, this));
            }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int DividerHeight { get; set; }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context) { }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        int Count { get; }

        bool MoveToPosition(int position);

        string GetString(int columnIndex);
    }

    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        private readonly List<string[]> _rows = new List<string[]>();
        private int _position = -1;

        /// <summary>
        /// The column names are not stored, unlike Android, where they define the columns and their
        /// indexes.
        /// </summary>
        public MatrixCursor(string[] columnNames)
        {
        }

        public int Count => _rows.Count;

        public void AddRow(Java.Lang.Object[] columnValues) => _rows.Add(columnValues.Select(v => v?.ToString()).ToArray());

        /// <summary>
        /// Any position is stored as given, unlike Android, which clamps positions outside the rows
        /// to -1 or Count. With 2 rows, MoveToPosition(5) returns false here, and a later GetString
        /// then throws.
        /// </summary>
        public bool MoveToPosition(int position)
        {
            _position = position;
            return position >= 0 && position < _rows.Count;
        }

        public string GetString(int columnIndex) => _rows[_position][columnIndex];
    }
}

namespace Android.Webkit
{
    public abstract class WebSettings : Java.Lang.Object
    {
        public abstract bool JavaScriptEnabled { get; set; }

        public abstract bool LoadWithOverviewMode { get; set; }

        public abstract bool UseWideViewPort { get; set; }
    }

    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context) { }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new PlainWebSettings();

        public string Url { get; private set; }

        /// <summary>
        /// The URL is only recorded, and nothing is loaded, unlike Android, where LoadUrl starts
        /// loading the page.
        /// </summary>
        public void LoadUrl(string url) => Url = url;

        private sealed class PlainWebSettings : WebSettings
        {
            public override bool JavaScriptEnabled { get; set; }

            public override bool LoadWithOverviewMode { get; set; }

            public override bool UseWideViewPort { get; set; }
        }
    }
}

namespace Android.Bluetooth
{
    internal static class NamespaceAnchor
    {
    }
}
