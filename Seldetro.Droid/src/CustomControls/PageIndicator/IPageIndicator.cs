/*
 * Page indicator contract: it listens for page changes, binds to a ViewPager, and moves or
 * refreshes its marker on request.
 */
using Android.Support.V4.View;

namespace Seldetro.Droid.CustomControls.PageIndicator
{
    public interface IPageIndicator : ViewPager.IOnPageChangeListener
    {
        void SetViewPager(ViewPager view);
        void SetViewPager(ViewPager view, int initialPosition);
        void SetCurrentItem(int item);
        void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener);
        void NotifyDataSetChanged();
    }
}
