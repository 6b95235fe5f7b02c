// Replacement of MvvmCross's Android platform (bindable linear layout that holds one child per item), written from Seldetro's callers.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>
    /// Bind ItemsSource (and ItemClick); the children are rebuilt from the adapter whenever its data changes.
    /// The host taps child n with <see cref="PerformItemClick(int)"/>.
    /// </summary>
    public class MvxLinearLayout : LinearLayout
    {
        private IMvxAdapterWithChangedEvent _adapter;

        public MvxLinearLayout(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapterWithChangedEvent(context))
        {
        }

        public MvxLinearLayout(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter)
            : base(context, attrs)
        {
            if (adapter != null)
            {
                adapter.ItemTemplateId = MvxAttributeHelpers.ReadTemplateId(context, attrs);
                Adapter = adapter;
            }
        }

        /// <summary>
        /// A new adapter takes over the items and template of the one it replaces when it has none of its own.
        /// </summary>
        public IMvxAdapterWithChangedEvent Adapter
        {
            get => _adapter;
            set
            {
                var existing = _adapter;
                if (existing == value)
                    return;

                if (existing != null)
                {
                    existing.DataSetChanged -= OnDataSetChanged;
                    if (value != null)
                    {
                        if (value.ItemTemplateId == 0)
                            value.ItemTemplateId = existing.ItemTemplateId;
                        if (value.ItemsSource == null)
                            value.ItemsSource = existing.ItemsSource;
                    }

                    existing.ItemsSource = null;
                }

                _adapter = value;
                if (_adapter != null)
                    _adapter.DataSetChanged += OnDataSetChanged;

                Rebuild();
            }
        }

        public IEnumerable ItemsSource
        {
            get => _adapter?.ItemsSource;
            set => _adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => _adapter?.ItemTemplateId ?? 0;
            set => _adapter.ItemTemplateId = value;
        }

        public ICommand ItemClick { get; set; }

        public void PerformItemClick(int position)
        {
            MvxRowTap.Tap(GetChildAt(position));
        }

        private void OnDataSetChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        private void Rebuild()
        {
            RemoveAllViews();
            if (_adapter == null)
                return;

            for (var position = 0; position < _adapter.Count; position++)
            {
                var item = _adapter.GetRawItem(position);
                var child = _adapter.GetView(position, null, this);
                if (child == null)
                    continue;

                child.Click += (sender, args) =>
                {
                    if (ItemClick != null && ItemClick.CanExecute(item))
                        ItemClick.Execute(item);
                };
                AddView(child);
            }
        }
    }

    /// <summary>
    /// A tap on a row: the touch goes to its touch listener first; when nobody takes it, the row is clicked.
    /// </summary>
    internal static class MvxRowTap
    {
        public static void Tap(View row)
        {
            if (row == null)
                throw new ArgumentOutOfRangeException(nameof(row), "No row at that position");

            var handled = row.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 0, 0));
            row.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, 0, 0, 0));
            if (!handled)
                row.PerformClick();
        }
    }
}
