// Replacement of MvvmCross's Android platform (bindable auto-complete text view), written from Seldetro's callers.
using System;
using System.Collections;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>
    /// Bind ItemsSource (the suggestions), PartialText (what the user typed, reported through
    /// PartialTextChanged) and SelectedObject (the suggestion picked, reported through SelectedObjectChanged).
    /// The host picks suggestion n with PerformCompletion(n).
    /// </summary>
    public class MvxAutoCompleteTextView : AutoCompleteTextView
    {
        private string _partialText;
        private object _selectedObject;

        public MvxAutoCompleteTextView(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxAutoCompleteTextView(Context context, IAttributeSet attrs, IMvxAdapter adapter)
            : base(context, attrs)
        {
            if (adapter != null)
            {
                adapter.ItemTemplateId = MvxAttributeHelpers.ReadTemplateId(context, attrs);
                Adapter = adapter;
            }

            Subscribe();
        }

        protected MvxAutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Subscribe();
        }

        public event EventHandler PartialTextChanged;

        public event EventHandler SelectedObjectChanged;

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set => base.Adapter = (BaseAdapter)value;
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

        public string PartialText
        {
            get => _partialText;
            set => _partialText = value;
        }

        public object SelectedObject
        {
            get => _selectedObject;
            set
            {
                if (Equals(_selectedObject, value))
                    return;

                _selectedObject = value;
                SelectedObjectChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Subscribe()
        {
            TextChanged += OnTextChanged;
            ItemClick += OnItemClick;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            _partialText = Text;
            PartialTextChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // As on the phone, the picked suggestion's text replaces the typed text first.
            var item = Adapter?.GetRawItem(e.Position);
            Text = item?.ToString();
            SelectedObject = item;
        }
    }
}
