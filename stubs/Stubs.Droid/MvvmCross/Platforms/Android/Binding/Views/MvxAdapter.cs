// Replacement of MvvmCross's Android platform (list adapter over a bound ItemsSource), written from Seldetro's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Bindings;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>
    /// One row per item of <see cref="ItemsSource"/> (a collection change refreshes the list), each inflated from
    /// the item template with its own binding context whose data context is the item.
    /// </summary>
    public class MvxAdapter : BaseAdapter, IMvxAdapter
    {
        private readonly List<IMvxAndroidBindingContext> _rowContexts = new List<IMvxAndroidBindingContext>();
        private readonly Dictionary<View, IMvxAndroidBindingContext> _rowContextByView = new Dictionary<View, IMvxAndroidBindingContext>();
        private IEnumerable _itemsSource;
        private int _itemTemplateId;

        public MvxAdapter(Context context)
            : this(context, MvxAndroidBindingContext.Current)
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context ?? Application.Context;
            BindingContext = bindingContext ?? new MvxAndroidBindingContext(Context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(Context)));
        }

        protected MvxAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Context = Application.Context;
            BindingContext = MvxAndroidBindingContext.Current
                ?? new MvxAndroidBindingContext(Context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(Context)));
        }

        protected Context Context { get; }

        protected IMvxAndroidBindingContext BindingContext { get; }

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

        public int ItemTemplateId
        {
            get => _itemTemplateId;
            set
            {
                if (_itemTemplateId == value)
                    return;

                _itemTemplateId = value;
                if (_itemsSource != null)
                    NotifyDataSetChanged();
            }
        }

        public override int Count => _itemsSource?.Cast<object>().Count() ?? 0;

        public virtual object GetRawItem(int position)
        {
            return _itemsSource?.Cast<object>().ElementAtOrDefault(position);
        }

        public virtual int GetPosition(object value)
        {
            var position = 0;
            foreach (var item in _itemsSource ?? Enumerable.Empty<object>())
            {
                if (Equals(item, value))
                    return position;

                position++;
            }

            return -1;
        }

        /// <summary>
        /// This stub always gives null, while MvvmCross's MvxAdapter wraps the raw item in a Java
        /// container object, so code that reads items through the Android adapter API gets nothing
        /// back here.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent, ItemTemplateId);
        }

        /// <summary>
        /// Rows of the old data stop following their items before the list asks for the new rows.
        /// </summary>
        public override void NotifyDataSetChanged()
        {
            foreach (var context in _rowContexts)
                context.ClearAllBindings();

            _rowContexts.Clear();
            _rowContextByView.Clear();
            base.NotifyDataSetChanged();
        }

        protected virtual View GetView(int position, View convertView, ViewGroup parent, int templateId)
        {
            return GetBindableView(convertView, GetRawItem(position), parent, templateId);
        }

        /// <summary>
        /// Reuses <paramref name="convertView"/> when it is a row of this adapter (rebinding it to the item),
        /// else inflates the template; without a template the row is a TextView showing the item's text.
        /// </summary>
        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // In this stub every call builds a new TextView in code and ignores convertView;
            // MvvmCross inflates its simple list item layout for this case and reuses convertView
            // when one is given.
            if (templateId == 0)
                return new TextView(parent?.Context ?? Context) { Text = dataContext?.ToString() ?? string.Empty };

            if (convertView != null && _rowContextByView.TryGetValue(convertView, out var existing))
            {
                existing.DataContext = dataContext;
                return convertView;
            }

            var rowContext = new MvxAndroidBindingContext(parent?.Context ?? Context, BindingContext.LayoutInflaterHolder, dataContext);
            var view = rowContext.BindingInflate(templateId, parent, false);
            _rowContexts.Add(rowContext);
            _rowContextByView[view] = rowContext;
            return view;
        }

        protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            MvxUiThread.Run(NotifyDataSetChanged);
        }
    }

    public class MvxAdapterWithChangedEvent : MvxAdapter, IMvxAdapterWithChangedEvent
    {
        public MvxAdapterWithChangedEvent(Context context)
            : base(context)
        {
        }

        public MvxAdapterWithChangedEvent(Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {
        }

        public MvxAdapterWithChangedEvent(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new event EventHandler<NotifyCollectionChangedEventArgs> DataSetChanged;

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
            // This stub always reports Reset, whereas MvvmCross passes on the collection change
            // that caused the refresh.
            DataSetChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
