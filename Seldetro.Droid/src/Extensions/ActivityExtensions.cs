/*
 * Returns the activity's content FrameLayout, which holds the views set with SetContentView, or
 * null if it is not found.
 */
using Android.App;
using Android.Widget;

namespace Seldetro.Droid.Extensions
{
    public static class ActivityExtensions
    {
        public static FrameLayout GetRootView(this Activity activity)
        {
            var rootView = activity.FindViewById<FrameLayout>(Android.Resource.Id.Content);

            return rootView;
        }
    }
}
