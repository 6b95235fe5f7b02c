// Replacement of MvvmCross's Android platform (frame that binds its own content to its DataContext), written from Seldetro's callers.
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>
    /// Has its own binding context: its DataContext is set by code or by a binding on the frame
    /// (local:MvxBind="DataContext ."), not inherited from the layout around it. With a template
    /// (local:MvxItemTemplate) the content is inflated into the frame once the first DataContext arrives.
    /// </summary>
    public class MvxFrameControl : FrameLayout, IMvxAndroidBindingContextOwner, IMvxDataConsumer
    {
        private readonly int _templateId;
        private IMvxAndroidBindingContext _bindingContext;
        private View _content;

        public MvxFrameControl(Context context, IAttributeSet attrs)
            : this(MvxAttributeHelpers.ReadTemplateId(context, attrs), context, attrs)
        {
        }

        public MvxFrameControl(int templateId, Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _templateId = templateId;
            _bindingContext = new MvxAndroidBindingContext(context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context)));
            this.DelayBind(() =>
            {
                if (Content == null && _templateId != 0)
                    Content = _bindingContext.BindingInflate(_templateId, this);
            });
        }

        protected MvxFrameControl(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            _bindingContext = new MvxAndroidBindingContext(Application.Context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(Application.Context)));
        }

        public IMvxAndroidBindingContext AndroidBindingContext => _bindingContext;

        public IMvxBindingContext BindingContext
        {
            get => _bindingContext;
            set => _bindingContext = (IMvxAndroidBindingContext)value;
        }

        public object DataContext
        {
            get => _bindingContext.DataContext;
            set => _bindingContext.DataContext = value;
        }

        /// <summary>
        /// The inflated content; when it was inflated into the frame itself, the frame is its own content.
        /// </summary>
        protected View Content
        {
            get => _content;
            set
            {
                _content = value;
                if (value != null && value != this && value.Parent == null)
                {
                    RemoveAllViews();
                    AddView(value);
                }
            }
        }
    }
}
