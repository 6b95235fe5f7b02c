using Android.Views;

namespace Seldetro.Droid.Utiles
{
    public static class TreeHelper
    {
        /// <summary>
        /// The nearest ancestor of the given type, or null when there is none.
        /// </summary>
        public static T FindViewParent<T>(View view) where T : class
        {
            var parent = view?.Parent;
            while (parent != null)
            {
                if (parent is T match)
                {
                    return match;
                }

                parent = (parent as View)?.Parent;
            }

            return null;
        }

        /// <summary>
        /// Sets Enabled on every view below the group, at any depth.
        /// </summary>
        public static void EnableDisableViewGroup(ViewGroup viewGroup, bool enabled)
        {
            if (viewGroup == null)
            {
                return;
            }

            foreach (var view in viewGroup.FindAllChildernByType<View>())
            {
                view.Enabled = enabled;
            }
        }
    }
}
