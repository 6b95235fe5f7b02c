/*
 * Recycler list that holds one swiped-open row at a time and reports openings (true) and closings
 * (false) through StateChanged. Rows call OpenSwipe and ControlClose, and scrolling closes the
 * open row once it moves near the top or below the list. The file also declares an empty MvvmCross
 * fragment tied to MvxNullViewModel.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Seldetro.Droid.CustomControls.Swipe;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace Seldetro.Droid.CustomViews
{

    public class MvxRecyclerViewWithSwipe : MvxRecyclerView
    {
        private readonly GestureDetector _gestureDetector;

        public ISwipeControl CurrentRowControl { get; set; }

        public event EventHandler<bool> StateChanged;

        public MvxRecyclerViewWithSwipe(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _gestureDetector = new GestureDetector(context, new YScrollDetector());

            this.SetFadingEdgeLength(0);
        }

        /// <summary>
        /// Trace: row B opens while A is open. A.CloseSwipe calls ControlClose, which sets the
        /// current row to null, and then B becomes current and StateChanged raises true.
        /// </summary>
        public void OpenSwipe(ISwipeControl rowControl)
        {
            if (CurrentRowControl != null && CurrentRowControl != rowControl)
            {
                CurrentRowControl.CloseSwipe();
            }

            CurrentRowControl = rowControl;
            StateChanged?.Invoke(this, true);
        }

        public void ControlClose()
        {
            CurrentRowControl = null;
        }

        /// <summary>
        /// StateChanged raises false even when no row is open.
        /// </summary>
        public void CloseSwipe()
        {
            CurrentRowControl?.CloseSwipe();
            StateChanged?.Invoke(this, false);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // The && short-circuits. The detector sees an event only when the base would
            // intercept, and interception needs both to be true.
            return base.OnInterceptTouchEvent(ev) && _gestureDetector.OnTouchEvent(ev);
        }

        protected override void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
            base.OnScrollChanged(l, t, oldl, oldt);

            if (CurrentRowControl == null)
            {
                return;
            }

            var location = new int[2];
            CurrentRowControl.View.GetLocationOnScreen(location);
            var locationY = location[1];
            // Example: with a row height of 200, a screen Y of 90 is at most 100, so the row
            // closes. A Y greater than the list's Height also closes it.
            if (locationY <= CurrentRowControl.View.Height / 2 || locationY > Height)
            {
                CurrentRowControl.CloseSwipe();
            }

        }
    }


    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxFragmentPresentationAttribute(ViewModelType = typeof(MvvmCross.ViewModels.MvxNullViewModel))]
    public class CustomMvxFragmentCache : MvvmCross.Droid.Support.V4.MvxFragment
    {
        public CustomMvxFragmentCache() : base()
        {
        }
    }
}
