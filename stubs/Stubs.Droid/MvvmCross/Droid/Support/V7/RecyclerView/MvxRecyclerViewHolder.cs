// Replacement of MvvmCross's Android platform (recycler row holder with its own binding context), written from Seldetro's callers.
using System;
using System.Windows.Input;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    /// <summary>
    /// The row's bindings follow <see cref="DataContext"/>; a click on the row runs <see cref="Click"/> with the
    /// item. Detached rows let go of their item until they are attached again.
    /// </summary>
    public class MvxRecyclerViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IMvxBindingContextOwner
    {
        private ICommand _click;
        private ICommand _longClick;
        private bool _clickHooked;
        private bool _longClickHooked;
        private object _cachedDataContext;

        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView)
        {
            BindingContext = context;
        }

        protected MvxRecyclerViewHolder(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public ICommand Click
        {
            get => _click;
            set
            {
                _click = value;
                if (_click != null && !_clickHooked && ItemView != null)
                {
                    ItemView.Click += OnItemViewClick;
                    _clickHooked = true;
                }
            }
        }

        public ICommand LongClick
        {
            get => _longClick;
            set
            {
                _longClick = value;
                if (_longClick != null && !_longClickHooked && ItemView != null)
                {
                    ItemView.LongClick += OnItemViewLongClick;
                    _longClickHooked = true;
                }
            }
        }

        public virtual void OnAttachedToWindow()
        {
            if (_cachedDataContext != null && DataContext == null)
                DataContext = _cachedDataContext;

            _cachedDataContext = null;
        }

        public virtual void OnDetachedFromWindow()
        {
            _cachedDataContext = DataContext;
            DataContext = null;
        }

        public virtual void OnViewRecycled()
        {
            _cachedDataContext = null;
            DataContext = null;
        }

        private void OnItemViewClick(object sender, EventArgs e)
        {
            Execute(_click);
        }

        private void OnItemViewLongClick(object sender, View.LongClickEventArgs e)
        {
            e.Handled = _longClick != null;
            Execute(_longClick);
        }

        private void Execute(ICommand command)
        {
            if (command != null && command.CanExecute(DataContext))
                command.Execute(DataContext);
        }
    }
}
