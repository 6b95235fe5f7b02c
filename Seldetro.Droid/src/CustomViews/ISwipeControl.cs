/*
 * Contract for a swipeable control exposing its root ViewGroup and open/close actions.
 */
using Android.Widget;
using Android.Views;

namespace Seldetro.Droid.CustomViews
{
    public interface ISwipeControl
    {
        ViewGroup View { get; }
        void OpenSwipe();
        void CloseSwipe();
    }
}
