/*
 * Frame control that inflates the cow sort layout into itself from each of its three constructors,
 * so the sort views are present however the control is created.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Seldetro.Droid.CustomControls
{
    public class CustomSortFilterControl : MvxFrameControl
    {
        public CustomSortFilterControl(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
            Initialize();
        }
        protected CustomSortFilterControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        public CustomSortFilterControl(int templateId, Context context, IAttributeSet attrs) : base(templateId, context, attrs)
        {
            Initialize();
        }

        private void Initialize()
        {
            // With this as the root, the inflated views become children of the control itself.
            Inflate(Context, Resource.Layout.control_cow_sort, this);
        }
    }
}
