// Replacement of MvvmCross's Android platform (names of the built-in view bindings), written from Seldetro's callers.
using Android.Views;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding
{
    /// <summary>
    /// For(v => v.BindClick()) names the built-in binding in a binding set.
    /// </summary>
    public static class MvxAndroidPropertyBinding
    {
        public const string View_Click = "Click";
        public const string ImageView_DrawableId = "DrawableId";

        public static string BindClick(this View view) => View_Click;

        public static string BindDrawableId(this ImageView imageView) => ImageView_DrawableId;
    }
}
