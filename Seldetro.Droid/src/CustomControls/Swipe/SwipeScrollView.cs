/*
 * ScrollView that intercepts touches only for mostly vertical scrolls, so horizontal swipes can
 * reach its children.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;

namespace Seldetro.Droid.CustomControls.Swipe
{
    public sealed class SwipeScrollView : ScrollView
    {
        public SwipeScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mGestureDetector = new GestureDetector(context, new YScrollDetector());
            SetFadingEdgeLength(0);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Intercepts only when ScrollView itself would and YScrollDetector reports a scroll
            // with more vertical than horizontal movement.
            return base.OnInterceptTouchEvent (ev) && mGestureDetector.OnTouchEvent (ev);
        }

        GestureDetector mGestureDetector;
    }
}
