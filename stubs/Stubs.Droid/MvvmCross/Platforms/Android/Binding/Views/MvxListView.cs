// Replacement of MvvmCross's Android platform (bindable list view), written from Seldetro's callers.
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>
    /// Bind ItemsSource and ItemClick; rows come from local:MvxItemTemplate. A click on row n runs ItemClick
    /// with item n; the host taps row n with <see cref="PerformItemClick(int)"/>.
    /// </summary>
    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter)
            : base(context, attrs)
        {
            if (adapter != null)
            {
                adapter.ItemTemplateId = MvxAttributeHelpers.ReadTemplateId(context, attrs);
                Adapter = adapter;
            }

            base.ItemClick += OnItemClick;
        }

        protected MvxListView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            base.ItemClick += OnItemClick;
        }

        /// <summary>
        /// A new adapter takes over the items and template of the one it replaces when it has none of its own.
        /// </summary>
        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set
            {
                var existing = Adapter;
                if (existing == value)
                    return;

                if (existing != null && value != null)
                {
                    if (value.ItemTemplateId == 0)
                        value.ItemTemplateId = existing.ItemTemplateId;
                    if (value.ItemsSource == null)
                        value.ItemsSource = existing.ItemsSource;

                    existing.ItemsSource = null;
                }

                base.Adapter = (BaseAdapter)value;
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public new ICommand ItemClick { get; set; }

        public void PerformItemClick(int position)
        {
            PerformItemClick(GetChildAt(position), position, position);
        }

        protected virtual void ExecuteCommandOnItem(ICommand command, int position)
        {
            var item = Adapter?.GetRawItem(position);
            if (command == null || item == null || !command.CanExecute(item))
                return;

            command.Execute(item);
        }

        private void OnItemClick(object sender, ItemClickEventArgs e)
        {
            ExecuteCommandOnItem(ItemClick, e.Position);
        }
    }
}
