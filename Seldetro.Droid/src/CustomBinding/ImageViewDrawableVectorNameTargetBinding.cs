/*
 * Turns a bound string into a drawable resource id through AppThemeUtil and sets it on the image
 * view, taking an id of 0 to mean no drawable.
 */
using System;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Shows the drawable of the given name; an unknown or empty name clears the image.
    /// </summary>
    public class ImageViewDrawableVectorNameTargetBinding : MvxAndroidTargetBinding
    {
        public ImageViewDrawableVectorNameTargetBinding(ImageView target) : base(target)
        {
        }

        public override Type TargetType => typeof(string);

        protected override void SetValueImpl(object target, object value)
        {
            var imageView = (ImageView)target;
            // A bound value that is not a string reaches the lookup as null.
            var drawableId = AppThemeUtil.GetIconIdentifier(value as string);
            if (drawableId == 0)
            {
                // Clearing here, not just returning, stops an earlier icon from staying once the
                // name no longer matches.
                imageView.SetImageDrawable(null);
                return;
            }

            imageView.SetImageResource(drawableId);
        }
    }
}
