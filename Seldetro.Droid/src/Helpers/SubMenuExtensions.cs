/*
 * Adds a titled submenu entry carrying the theme's quicksort icon. No icon is set when Add returns
 * null.
 */
using Android.Content;
using Android.Views;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.Helpers
{
    public static class SubMenuExtensions
    {
        public static void AddQuickSortOption(this ISubMenu subMenu, Context context, string quickSortOptionTitle)
        {
            var drawable = AppThemeUtil.GetIcon(context, "quicksort");

              subMenu.Add(quickSortOptionTitle)?.SetIcon(drawable);
        }
    }

}
