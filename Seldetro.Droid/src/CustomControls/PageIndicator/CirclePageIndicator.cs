/*
 * Tracks which page of a ViewPager is current and redraws when that changes. The indicator
 * registers itself as the pager's page change listener and updates _currentPage from the pager's
 * callbacks. It then forwards every callback to an optional outside listener set through
 * SetOnPageChangeListener. SetViewPager must be called before SetCurrentItem, which uses the pager
 * directly. The fill colour and snap setters only store the value and redraw.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Seldetro.Droid.CustomControls.PageIndicator
{
    /// <summary>
    /// Row of circles under a ViewPager, the filled one marking the current page. With snap on,
    /// the filled circle moves only when a page is selected, not while scrolling.
    /// </summary>
    public class CirclePageIndicator : View, IPageIndicator
    {
        private ViewPager _viewPager;
        private ViewPager.IOnPageChangeListener _listener;
        /// <summary>
        /// Index of the page drawn as current, updated by scrolling when snap is off, by page
        /// selection and by SetCurrentItem.
        /// </summary>
        private int _currentPage;
        private int _fillColor;
        private bool _snap;

        public CirclePageIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CirclePageIndicator(Context context) : base(context)
        {
        }

        public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetFillColor(int fillColor)
        {
            _fillColor = fillColor;
            Invalidate();
        }

        public void SetSnap(bool snap)
        {
            _snap = snap;
            Invalidate();
        }

        public void SetViewPager(ViewPager view)
        {
            // Setting the same pager again returns early, so this listener is never added twice.
            if (_viewPager == view)
                return;

            // The old pager stops notifying this indicator before the new one is attached.
            _viewPager?.RemoveOnPageChangeListener(this);
            _viewPager = view;
            _viewPager.AddOnPageChangeListener(this);
            Invalidate();
        }

        public void SetViewPager(ViewPager view, int initialPosition)
        {
            SetViewPager(view);
            SetCurrentItem(initialPosition);
        }

        public void SetCurrentItem(int item)
        {
            // Scrolls the pager with animation; _currentPage is set right away instead of waiting
            // for the pager's OnPageSelected callback.
            _viewPager.SetCurrentItem(item, true);
            _currentPage = item;
            Invalidate();
        }

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            _listener = listener;
        }

        public void NotifyDataSetChanged()
        {
            Invalidate();
        }

        public void OnPageScrollStateChanged(int state)
        {
            _listener?.OnPageScrollStateChanged(state);
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            // Without snap the filled circle follows the leftmost visible page while scrolling;
            // for example, halfway from page 2 to page 3, position is still 2.
            if (!_snap)
            {
                _currentPage = position;
                Invalidate();
            }

            _listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);
        }

        /// <summary>
        /// Runs whether or not snap is on, so with snap this is the only pager callback that moves
        /// the filled circle.
        /// </summary>
        public void OnPageSelected(int position)
        {
            _currentPage = position;
            Invalidate();

            _listener?.OnPageSelected(position);
        }
    }
}
