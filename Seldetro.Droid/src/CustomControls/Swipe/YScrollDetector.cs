/*
 * Gesture listener whose OnScroll returns true only when a scroll step moves more vertically than
 * horizontally; SwipeScrollView uses it to decide interception.
 */
using Android.Views;

namespace Seldetro.Droid.CustomControls.Swipe
{
    public class YScrollDetector : GestureDetector.SimpleOnGestureListener
    {
        public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return System.Math.Abs(distanceY) > System.Math.Abs(distanceX);
        }
    }
}
