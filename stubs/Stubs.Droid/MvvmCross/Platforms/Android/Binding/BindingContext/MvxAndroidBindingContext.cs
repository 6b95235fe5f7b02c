// Replacement of MvvmCross's Android platform (binding context that inflates layouts and applies local:MvxBind), written from Seldetro's callers.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    /// <summary>
    /// BindingInflate inflates through the holder's LayoutInflater (the host's, reading Resources/layout) and,
    /// for each view whose element carries local:MvxBind, parses the bindings and binds them to this context's
    /// data context.
    /// </summary>
    public class MvxAndroidBindingContext : MvvmCross.Binding.BindingContext.MvxBindingContext, IMvxAndroidBindingContext
    {
        [ThreadStatic]
        private static Stack<IMvxAndroidBindingContext> _inflating;

        private readonly Context _droidContext;

        static MvxAndroidBindingContext()
        {
            LayoutInflater.AmbientViewCreated = () => Current is MvxAndroidBindingContext current ? current.BindView : (Action<View, IAttributeSet>)null;
        }

        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null)
            : base(source)
        {
            _droidContext = droidContext;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        /// <summary>
        /// The context whose layout is being inflated on this thread, if any (lists created by the layout use it).
        /// </summary>
        internal static IMvxAndroidBindingContext Current => _inflating != null && _inflating.Count > 0 ? _inflating.Peek() : null;

        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            return BindingInflate(resourceId, viewGroup, viewGroup != null);
        }

        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var inflater = LayoutInflaterHolder?.LayoutInflater
                ?? LayoutInflater.From(_droidContext ?? viewGroup?.Context ?? Application.Context);
            var previous = inflater.ViewCreated;
            _inflating = _inflating ?? new Stack<IMvxAndroidBindingContext>();
            _inflating.Push(this);
            inflater.ViewCreated = BindView;
            try
            {
                return inflater.Inflate(resourceId, viewGroup, attachToRoot);
            }
            finally
            {
                inflater.ViewCreated = previous;
                _inflating.Pop();
            }
        }

        private void BindView(View view, IAttributeSet attrs)
        {
            var text = attrs?.GetAttributeValue(null, "MvxBind");
            if (string.IsNullOrWhiteSpace(text))
                return;

            foreach (var description in MvxBindingParser.Parse(text))
            {
                var binding = MvxFullBinding.Create(view, description);
                if (binding == null)
                    continue;

                RegisterBinding(view, binding);
                binding.SetDataContext(DataContext);
            }
        }
    }
}
