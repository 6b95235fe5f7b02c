using System;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.Target;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Sets the background colour from a colour string; an empty value leaves it as is.
    /// </summary>
    public class ViewBackgroundColorBinding : MvxAndroidTargetBinding
    {
        public ViewBackgroundColorBinding(View target) : base(target)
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

            ((View)target).SetBackgroundColor(AppThemeUtil.GetAppColor(color));
        }
    }
}
