/*
 * Contract for a control whose swiped-open state can be closed.
 */
namespace Seldetro.Droid.CustomControls.Swipe
{
    public interface ISwipe
    {
        void CloseSwipe();
    }
}
