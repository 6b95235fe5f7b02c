using System;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Colours the layout's shape background from a colour string, keeping the shape; an empty
    /// value leaves it as is.
    /// </summary>
    public class ShapeBackgroundBinding : MvxAndroidTargetBinding
    {
        public ShapeBackgroundBinding(LinearLayout target) : base(target)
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

            AppThemeUtil.SetBackgroundColor((LinearLayout)target, color);
        }
    }
}
