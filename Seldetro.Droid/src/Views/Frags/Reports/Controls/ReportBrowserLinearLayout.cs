/*
 * Linear layout, inflatable from XML, that assigns a ReportBrowserAdapter after base construction,
 * so header and teaser items each get their own row layout.
 */
using Android.Content;
using Android.Util;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportBrowserLinearLayout : MvxLinearLayout
    {
        public ReportBrowserLinearLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Adapter = new ReportBrowserAdapter(context);
        }
    }
}
