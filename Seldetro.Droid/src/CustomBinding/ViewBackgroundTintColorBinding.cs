using System;
using Android.Graphics;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.Target;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Tints the current background drawable with a colour string, keeping its shape; an empty
    /// value leaves it as is.
    /// </summary>
    public class ViewBackgroundTintColorBinding : MvxAndroidTargetBinding
    {
        public ViewBackgroundTintColorBinding(View target) : base(target)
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

            ((View)target).Background?.SetColorFilterCompat(AppThemeUtil.GetAppColor(color), PorterDuff.Mode.SrcIn);
        }
    }
}
