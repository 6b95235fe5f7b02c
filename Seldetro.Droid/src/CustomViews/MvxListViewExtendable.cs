/*
 * List view with MvvmCross binding that passes itself to
 * ViewsHelper.SetListViewHeightBasedOnChildren on every measure pass.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Seldetro.Droid.Utiles;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Seldetro.Droid.CustomViews
{
    public class MvxListViewExtendable : MvxListView
    {
        public MvxListViewExtendable(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public MvxListViewExtendable(Context context, IAttributeSet attrs, IMvxAdapter adapter)
            : base(context, attrs, adapter)
        {
        }
        protected MvxListViewExtendable(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Runs after base.OnMeasure, so the helper acts on a list that has already been
            // measured in the standard way.
            ViewsHelper.SetListViewHeightBasedOnChildren(this);
        }
    }
}
