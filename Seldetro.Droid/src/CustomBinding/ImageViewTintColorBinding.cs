using System;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Tints the image with a colour string; an empty value leaves it as is.
    /// </summary>
    public class ImageViewTintColorBinding : MvxAndroidTargetBinding
    {
        public ImageViewTintColorBinding(ImageView target) : base(target)
        {
        }

        public override Type TargetType => typeof(string);

        protected override void SetValueImpl(object target, object value)
        {
            var color = value as string;
            if (string.IsNullOrEmpty(color))
            {
                return;
            }

            ((ImageView)target).SetColorFilter(AppThemeUtil.GetAppColor(color));
        }
    }
}
