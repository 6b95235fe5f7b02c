/*
 * Frame control that inflates the group graph filter layout into itself from every constructor.
 * Its filter views therefore exist and can be bound through MvvmCross whether it comes from XML,
 * code or an existing Java handle.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Seldetro.Droid.CustomControls
{
    public class CustomGroupGraphFilterControl : MvxFrameControl
    {
        public CustomGroupGraphFilterControl(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
            Initialize();
        }
        protected CustomGroupGraphFilterControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        public CustomGroupGraphFilterControl(int templateId, Context context, IAttributeSet attrs) : base(templateId, context, attrs)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Passing this as the root adds the layout's views as direct children of the control.
            Inflate(Context, Resource.Layout.control_group_graphs_filters, this);
        }
    }
}
