using System;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Sets the text colour from a colour string ("#RRGGBB" or "#AARRGGBB"); an empty value
    /// leaves it as is.
    /// </summary>
    public class TextViewTextColorBinding : MvxAndroidTargetBinding
    {
        public TextViewTextColorBinding(TextView target) : base(target)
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

            ((TextView)target).SetTextColor(AppThemeUtil.GetAppColor(color));
        }
    }
}
