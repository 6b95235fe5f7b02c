/*
 * Menu click listener that runs the supplied action and returns true, so the click counts as
 * handled.
 */
using System;
using Android.Views;

namespace Seldetro.Droid.Listener
{
    public class QuickSortMenuActionListener : Java.Lang.Object, IMenuItemOnMenuItemClickListener
    {
        private readonly Action _quickSortAction;

        public QuickSortMenuActionListener(Action quickSortAction)
        {
            _quickSortAction = quickSortAction;
        }


        public bool OnMenuItemClick(IMenuItem item)
        {
            _quickSortAction?.Invoke();
            return true;
        }
    }
}
