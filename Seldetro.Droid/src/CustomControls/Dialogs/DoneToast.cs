/*
 * Builds a short, centered toast that shows a custom layout with a tinted icon and a text. One
 * constructor uses the localized "done" text with a fixed icon and tint, and the other takes all
 * three values from the caller. Both constructors hand off to Initialize.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Droid.Utiles;


namespace Seldetro.Droid.CustomControls.Dialogs
{
    public class DoneToast : Toast
    {
        public DoneToast(Context context) : base(context)
        {
            // The default toast takes the localized "General_DoneToast" text and the "succeeded"
            // icon with a fixed tint.
            Initialize(context, AppServices.GetIocDependcy<ILocalizationService>().TextSource["General_DoneToast"], "succeeded",
                "#1999D6");
        }

        public DoneToast(Context context, string text, string iconName, string tintColor) : base(context)
        {
            Initialize(context, text, iconName, tintColor);
        }

        /// <summary>
        /// Initialize looks up the icon by name through AppThemeUtil and uses the tint string as an
        /// app color. It then sets the inflated layout as the toast's View.
        /// </summary>
        private void Initialize(Context context, string text, string iconName, string iconTint)
        {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.done_toast, null);
            var textView = view.FindViewById<TextView>(Resource.Id.text);
            var imageView = view.FindViewById<ImageView>(Resource.Id.my_toast_image);
            var iconId = AppThemeUtil.GetIconIdentifier(iconName);
            imageView.SetImageResource(iconId);
            imageView.SetColorFilter(AppThemeUtil.GetAppColor(iconTint));
            textView.Text = text;
            SetGravity(GravityFlags.Center, 0, 0);
            View = view;
            Duration = ToastLength.Short;
        }
    }
}
