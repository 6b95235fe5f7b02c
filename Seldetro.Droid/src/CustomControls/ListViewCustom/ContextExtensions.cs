/*
 * Extension overloads on Context that call the matching ObtainStyledAttributes overload and return
 * the resulting TypedArray wrapped in a DisposableTypedArray. Each overload passes its arguments
 * through unchanged, so the resolution rules for style, resource id and attribute set are those of
 * the Android call.
 */
using Android.Content;
using Android.Util;

namespace Seldetro.Droid.CustomControls.ListViewCustom
{
    public static class ContextExtensions
    {
        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(attrs));
        }

        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, IAttributeSet set,
            int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(set, attrs));
        }

        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, int resid, int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(resid, attrs));
        }

        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, IAttributeSet set,
            int[] attrs, int defStyleAttr, int defStyleRes)
        {
            // defStyleAttr and defStyleRes are the fallback theme attribute and style resource
            // that Android uses when the attribute set does not supply a value.
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes));
        }
    }
}
