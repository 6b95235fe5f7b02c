using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Seldetro.Droid.CustomControls.Pager
{
    /// <summary>
    /// ViewPager whose swiping can be switched off, so pages then change only through
    /// SetCurrentItem.
    /// </summary>
    public class NonSwipeableViewPager : ViewPager
    {
        public NonSwipeableViewPager(Context context) : base(context)
        {
        }

        public NonSwipeableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected NonSwipeableViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// True (the default) lets the user swipe between pages.
        /// </summary>
        public bool PagingEnabled { get; set; } = true;

        public override bool OnTouchEvent(MotionEvent e)
        {
            return PagingEnabled && base.OnTouchEvent(e);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return PagingEnabled && base.OnInterceptTouchEvent(ev);
        }
    }
}
