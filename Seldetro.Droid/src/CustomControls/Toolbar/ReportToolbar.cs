using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Seldetro.Droid.CustomControls.Toolbar
{
    /// <summary>
    /// Top bar of the report lists. Its layout holds a portrait part (toolbar_layout) and a
    /// landscape part (toolbar_landscpe_layout); the list screen listens for swipes on both.
    /// </summary>
    public class ReportToolbar : LinearLayout
    {
        public ReportToolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ReportToolbar(Context context) : base(context)
        {
        }

        public ReportToolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Null while the part is missing from the layout.
        /// </summary>
        public ViewGroup ToolbarPortraitLayout => FindViewById<ViewGroup>(Resource.Id.toolbar_layout);

        public ViewGroup ToolbarLandscapeLayout => FindViewById<ViewGroup>(Resource.Id.toolbar_landscpe_layout);
    }
}
