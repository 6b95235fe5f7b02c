// Replacement of MvvmCross's Android platform (recycler adapter over a bound ItemsSource), written from Seldetro's callers.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }

        IMvxTemplateSelector ItemTemplateSelector { get; set; }

        ICommand ItemClick { get; set; }

        ICommand ItemLongClick { get; set; }

        object GetItem(int position);
    }

    /// <summary>
    /// One holder per item of <see cref="ItemsSource"/> (a collection change refreshes the list); each row is
    /// inflated from the template the selector picks, with its own binding context whose data context is the item.
    /// </summary>
    public class MvxRecyclerAdapter : Android.Support.V7.Widget.RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable _itemsSource;
        private IMvxTemplateSelector _itemTemplateSelector;

        public MvxRecyclerAdapter()
            : this((IMvxAndroidBindingContext)null)
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext ?? DefaultBindingContext();
        }

        public MvxRecyclerAdapter(IMvxBindingContext bindingContext)
            : this(bindingContext as IMvxAndroidBindingContext)
        {
        }

        protected MvxRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            BindingContext = DefaultBindingContext();
        }

        public IMvxAndroidBindingContext BindingContext { get; }

        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (ReferenceEquals(_itemsSource, value))
                    return;

                if (_itemsSource is INotifyCollectionChanged oldCollection)
                    oldCollection.CollectionChanged -= OnItemsSourceCollectionChanged;

                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newCollection)
                    newCollection.CollectionChanged += OnItemsSourceCollectionChanged;

                NotifyDataSetChanged();
            }
        }

        public IMvxTemplateSelector ItemTemplateSelector
        {
            get => _itemTemplateSelector;
            set
            {
                if (_itemTemplateSelector == value)
                    return;

                _itemTemplateSelector = value;
                if (_itemsSource != null)
                    NotifyDataSetChanged();
            }
        }

        public ICommand ItemClick { get; set; }

        public ICommand ItemLongClick { get; set; }

        public override int ItemCount => _itemsSource?.Cast<object>().Count() ?? 0;

        public virtual object GetItem(int position)
        {
            return _itemsSource?.Cast<object>().ElementAtOrDefault(position);
        }

        public override int GetItemViewType(int position)
        {
            return ItemTemplateSelector?.GetItemViewType(GetItem(position)) ?? 0;
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext)
            {
                Click = ItemClick,
                LongClick = ItemLongClick
            };
        }

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            if (holder is MvxRecyclerViewHolder bindable)
                bindable.DataContext = GetItem(position);
        }

        public override void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
            base.OnViewAttachedToWindow(holder);
            (holder as MvxRecyclerViewHolder)?.OnAttachedToWindow();
        }

        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            (holder as MvxRecyclerViewHolder)?.OnDetachedFromWindow();
            base.OnViewDetachedFromWindow(holder);
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            (holder as MvxRecyclerViewHolder)?.OnViewRecycled();
            base.OnViewRecycled(holder);
        }

        /// <summary>
        /// Without a template the row is a TextView (bound as the holder's data context only through code).
        /// </summary>
        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // With a layout id of 0 this stub falls back to a bare TextView; MvvmCross's recycler
            // adapter inflates whatever id the selector returns, with no such fallback.
            var layoutId = ItemTemplateSelector?.GetItemLayoutId(viewType) ?? 0;
            return layoutId == 0
                ? new TextView(parent.Context)
                : bindingContext.BindingInflate(layoutId, parent, false);
        }

        protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every collection change redraws the whole list here, whereas MvvmCross's recycler
            // adapter maps each change action, such as add, remove, move or replace, to the
            // matching item-range notification.
            MvxUiThread.Run(NotifyDataSetChanged);
        }

        private static IMvxAndroidBindingContext DefaultBindingContext()
        {
            return MvxAndroidBindingContext.Current
                ?? new MvxAndroidBindingContext(Application.Context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(Application.Context)));
        }
    }
}
