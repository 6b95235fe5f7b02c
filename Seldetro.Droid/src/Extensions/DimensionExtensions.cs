/*
 * Converts dip to pixels with the system display metrics, truncating the fraction: 10 dip at
 * density 2.75 gives 27.
 */
using Android.Content.Res;
using Android.Util;

namespace Seldetro.Droid.Extensions {
    public static class DimensionExtensions {
        public static int DipToPx(this float dip) {
            return (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, dip, Resources.System?.DisplayMetrics);
        }
    }
}
