using Android.Support.V4.Widget;

namespace Seldetro.Droid.Utiles
{
    /// <summary>
    /// Lock modes of the side menu drawer, cast to int for DrawerLayout.SetDrawerLockMode.
    /// </summary>
    public enum DrawerState
    {
        Unlocked = DrawerLayout.LockModeUnlocked,
        LockedClosed = DrawerLayout.LockModeLockedClosed
    }
}
