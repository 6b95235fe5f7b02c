// Replacement of MvvmCross's Android platform (bindable recycler view), written from Seldetro's callers.
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    /// <summary>
    /// Bind ItemsSource and ItemClick; rows come from local:MvxItemTemplate or the class named by
    /// local:MvxTemplateSelector. The host taps row n with <see cref="PerformItemClick(int)"/>.
    /// </summary>
    public class MvxRecyclerView : Android.Support.V7.Widget.RecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs)
            : this(context, attrs, 0, new MvxRecyclerAdapter())
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter)
            : base(context, attrs, defStyle)
        {
            if (adapter == null)
                return;

            // The layout manager here is always replaced by a vertical LinearLayoutManager, so one
            // set in XML through the layoutManager attribute is lost; MvvmCross sets a
            // LinearLayoutManager only when none is set yet.
            SetLayoutManager(new LinearLayoutManager(context));
            var selector = MvxAttributeHelpers.ReadTemplateSelector(attrs) as IMvxTemplateSelector ?? new MvxDefaultTemplateSelector();
            selector.ItemTemplateId = MvxAttributeHelpers.ReadTemplateId(context, attrs);
            adapter.ItemTemplateSelector = selector;
            Adapter = adapter;
        }

        protected MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A new adapter takes over the items, template and click commands of the one it replaces when it has none of its own.
        /// </summary>
        public new IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (existing == value)
                    return;

                if (existing != null && value != null)
                {
                    if (value.ItemTemplateSelector == null)
                        value.ItemTemplateSelector = existing.ItemTemplateSelector;
                    if (value.ItemClick == null)
                        value.ItemClick = existing.ItemClick;
                    if (value.ItemLongClick == null)
                        value.ItemLongClick = existing.ItemLongClick;
                    if (value.ItemsSource == null)
                        value.ItemsSource = existing.ItemsSource;

                    existing.ItemsSource = null;
                }

                SetAdapter((Adapter)value);
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateSelector?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(value);
        }

        public IMvxTemplateSelector ItemTemplateSelector
        {
            get => Adapter?.ItemTemplateSelector;
            set => Adapter.ItemTemplateSelector = value;
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => Adapter.ItemClick = value;
        }

        public ICommand ItemLongClick
        {
            get => Adapter?.ItemLongClick;
            set => Adapter.ItemLongClick = value;
        }

        public void PerformItemClick(int position)
        {
            MvxRowTap.Tap(GetChildAt(position));
        }
    }
}
