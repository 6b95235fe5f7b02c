/*
 * Touch listener that raises SwipeClose once a finger moves more than 150 pixels to the right of
 * where it went down, and consumes that move.
 */
using Android.Views;
using System;
using Object = Java.Lang.Object;

namespace Seldetro.Droid.CustomControls.Swipe
{
    public class InsideSwipeControlTouchListener : Object, View.IOnTouchListener
    {
        private float _lastTouchX;


        public Action SwipeClose;

        public bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // RawX is in screen coordinates.
                    _lastTouchX = e.RawX;
                    break;
                case MotionEventActions.Move:
                    // Distance is measured from the down point, which moves do not update: down at
                    // 200 and a move at 360 gives 160, over 150, so SwipeClose fires.
                    if (e.RawX > _lastTouchX)
                    {
                        var moveLength = e.RawX - _lastTouchX;
                        if (moveLength > 150)
                        {
                            SwipeClose?.Invoke();
                            return true;
                        }
                    }
                    break;
            }

            // All other events are left unconsumed.
            return false;
        }
    }
}
