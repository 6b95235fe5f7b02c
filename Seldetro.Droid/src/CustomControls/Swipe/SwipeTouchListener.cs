/*
 * Touch listener that feeds events to a GestureDetector and turns its callbacks into events:
 * flings become SwipeLeft, SwipeRight, SwipeUp or SwipeDown, and taps, double taps and long
 * presses become Click, DoubleClick and LongClick. The nested GestureListener keeps a reference
 * back to the listener and calls its On methods, which raise the events. If the detector's Java
 * object is released, or handling throws, a new detector is built and the event is passed to it.
 * Dispose drops the detector and all subscribers.
 */
using Android.Content;
using Android.Views;
using Seldetro.Core.Interfaces;
using MvvmCross;
using System;
using Object = Java.Lang.Object;

namespace Seldetro.Droid.CustomControls.Swipe
{
    public class SwipeTouchListener : Object, View.IOnTouchListener
    {
        public SwipeTouchListener(Context c)
        {
            _c = c;
            _gestureDetector = new GestureDetector(c, new GestureListener(this));
        }

        public event Action SwipeRight;
        public event Action SwipeLeft;
        public event Action SwipeUp;
        public event Action SwipeDown;
        public event Action Click;
        public event Action DoubleClick;
        public event Action LongClick;

        

        /// <summary>
        /// Kept so OnTouch can rebuild the detector.
        /// </summary>
        private Context _c;

        private GestureDetector _gestureDetector;

        private class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            public GestureListener(SwipeTouchListener swipeListener)
            {
                _swipeListener = swipeListener;
            }

            private readonly SwipeTouchListener _swipeListener;
            /// <summary>
            /// Minimum movement in pixels along the dominant axis.
            /// </summary>
            private static readonly int SWIPE_THRESHOLD = 100;
            /// <summary>
            /// Minimum speed in pixels per second along that axis.
            /// </summary>
            private static readonly int SWIPE_VELOCITY_THRESHOLD = 100;

            public override bool OnDown(MotionEvent e)
            {
                // Returning true from OnDown keeps the detector tracking the gesture, so the later
                // fling and tap callbacks arrive.
                return true;
            }

            public override bool OnSingleTapUp(MotionEvent e)
            {
                _swipeListener.OnClick();
                return base.OnSingleTapUp(e);
            }

            public override bool OnDoubleTap(MotionEvent e)
            {
                _swipeListener.OnDoubleClick();
                return base.OnDoubleTap(e);
            }

            public override void OnLongPress(MotionEvent e)
            {
                _swipeListener.OnLongClick();
                base.OnLongPress(e);
            }

            /// <summary>
            /// Picks the axis with the larger movement, then needs both distance and speed above
            /// 100 on it. Example: down at x=300, y=200 and up at x=120, y=220 give diffX -180 and
            /// diffY 20; X dominates, 180 exceeds 100, and with velocityX -900 SwipeLeft is raised.
            /// </summary>
            public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                var result = false;
                try
                {
                    var diffY = e2.GetY() - e1.GetY();
                    var diffX = e2.GetX() - e1.GetX();
                    if (Math.Abs(diffX) > Math.Abs(diffY))
                    {
                        if (Math.Abs(diffX) > SWIPE_THRESHOLD && Math.Abs(velocityX) > SWIPE_VELOCITY_THRESHOLD)
                        {
                            if (diffX > 0)
                            {
                                _swipeListener.OnSwipeRight();
                            }
                            else
                            {
                                _swipeListener.OnSwipeLeft();
                            }
                        }
                    }
                    else
                    {
                        if (Math.Abs(diffY) > SWIPE_THRESHOLD && Math.Abs(velocityY) > SWIPE_VELOCITY_THRESHOLD)
                        {
                            if (diffY > 0)
                            {
                                _swipeListener.OnSwipeDown();
                            }
                            else
                            {
                                _swipeListener.OnSwipeUp();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged and the fling is reported as unhandled.
                    Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
                }

                return result;
            }
        }

        #region IOnTouchListener implementation

        public bool OnTouch(View v, MotionEvent e)
        {
            try
            {
                // A zero Handle means the Java detector object has been released, so a new one is
                // built before use.
                if(_gestureDetector.Handle == IntPtr.Zero)
                    _gestureDetector = new GestureDetector(_c, new GestureListener(this));
                return _gestureDetector.OnTouchEvent(e);
            }
            catch (Exception ex)
            {
                // After logging, a fresh detector is built and given the same event; an exception
                // from that call reaches the caller.
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
                _gestureDetector = new GestureDetector(_c, new GestureListener(this));
                return _gestureDetector.OnTouchEvent(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Setting the events to null releases every subscriber's handler.
            if (disposing)
            {
                _gestureDetector = null;
                LongClick = null;
                DoubleClick = null;
                Click = null;
                SwipeDown = null;
                SwipeUp = null;
                SwipeLeft = null;
                SwipeRight = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raisers called by GestureListener; each does nothing when no handler is subscribed.
        /// </summary>
        protected void OnSwipeRight()
        {
            SwipeRight?.Invoke();
        }

        protected void OnSwipeLeft()
        {
            SwipeLeft?.Invoke();
        }

        protected void OnSwipeUp()
        {
            SwipeUp?.Invoke();
        }

        protected void OnSwipeDown()
        {
            SwipeDown?.Invoke();
        }

        protected void OnClick()
        {
            Click?.Invoke();
        }

        public void OnDoubleClick()
        {
            DoubleClick?.Invoke();
        }

        public void OnLongClick()
        {
            LongClick?.Invoke();
        }

        #endregion
    }
}
