// Replacement of MvvmCross's Android platform (bindable AppCompat spinner), written from Seldetro's callers.
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Droid.Support.V7.AppCompat.Widget
{
    /// <summary>
    /// Bind ItemsSource and SelectedItem (two-way through SelectedItemChanged); HandleItemSelected runs with the
    /// item the user picks.
    /// </summary>
    public class MvxAppCompatSpinner : AppCompatSpinner
    {
        private object _selectedItem;

        public MvxAppCompatSpinner(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxAppCompatSpinner(Context context, IAttributeSet attrs, IMvxAdapter adapter)
            : base(context, attrs)
        {
            if (adapter != null)
            {
                // Only the item template id is read from the layout attributes; MvvmCross's
                // spinner also reads a separate drop-down item template, which this stub never
                // reads or sets.
                adapter.ItemTemplateId = MvxAttributeHelpers.ReadTemplateId(context, attrs);
                Adapter = adapter;
            }

            ItemSelected += OnItemSelected;
        }

        protected MvxAppCompatSpinner(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            ItemSelected += OnItemSelected;
        }

        public event EventHandler SelectedItemChanged;

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set => base.Adapter = (BaseAdapter)value;
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set
            {
                Adapter.ItemsSource = value;
                SelectPosition();
            }
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value))
                    return;

                _selectedItem = value;
                SelectPosition();
            }
        }

        public ICommand HandleItemSelected { get; set; }

        private void SelectPosition()
        {
            var position = (Adapter as MvxAdapter)?.GetPosition(_selectedItem) ?? -1;
            if (position >= 0 && position != SelectedItemPosition)
                SetSelection(position);
        }

        private void OnItemSelected(object sender, ItemSelectedEventArgs e)
        {
            var item = Adapter?.GetRawItem(e.Position);
            if (Equals(item, _selectedItem))
                return;

            _selectedItem = item;
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            if (HandleItemSelected != null && HandleItemSelected.CanExecute(item))
                HandleItemSelected.Execute(item);
        }
    }
}
