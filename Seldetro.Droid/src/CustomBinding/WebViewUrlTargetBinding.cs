using System;
using Android.Webkit;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Loads the bound url into the web view; an empty url loads nothing.
    /// </summary>
    public class WebViewUrlTargetBinding : MvxAndroidTargetBinding
    {
        public WebViewUrlTargetBinding(WebView target) : base(target)
        {
        }

        public override Type TargetType => typeof(string);

        protected override void SetValueImpl(object target, object value)
        {
            var url = value as string;
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            ((WebView)target).LoadUrl(url);
        }
    }
}
