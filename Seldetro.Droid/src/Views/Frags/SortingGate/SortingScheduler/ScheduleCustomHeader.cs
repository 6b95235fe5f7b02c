/*
 * Builds a fixed-height header bar for the sorting schedule, with one single-line white label on
 * the left and another pinned to the right. The constructor creates the RelativeLayout first, then
 * calls AddHeaderViews, which adds both labels to that layout. The caller places HeaderLayout in
 * its own view tree. This class sets no text itself beyond an empty date.
 */
using Android.Content;
using Android.Graphics;
using Seldetro.Droid.Utiles;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Util;

namespace Seldetro.Droid.Views.Frags.SortingGate.SortingScheduler
{
    public class ScheduleCustomHeader
    {
        public RelativeLayout HeaderLayout { get; set; }

        public TextView BackToCurrentDateText { get; set; }

        public TextView DateText { get; set; }

        public ScheduleCustomHeader(Context context)
        {
            var displayMetrics = context.Resources.DisplayMetrics;
            // Height is one fourteenth of the screen height in pixels, using integer division, so
            // 1920 px gives 137 px.
            HeaderLayout = new RelativeLayout(context)
            {
                LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, displayMetrics.HeightPixels / 14)
            };
            
            HeaderLayout.SetBackgroundColor(AppThemeUtil.GetAppColor("#168C84"));
            AddHeaderViews(context);
        }

        private void AddHeaderViews(Context context)
        {
            // DateText matches the parent in both directions, so it spans the whole bar behind the
            // right label. Its 50 px left margin insets the text from the left edge.
            DateText = new TextView(context)
            {
                LayoutParameters = (new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
                {
                    LeftMargin = 50,
                    RightMargin = 0,
                })
            };
            DateText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "Fonts/GuardianSans-Medium.otf");
            DateText.SetTextColor(Color.White);
            DateText.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            DateText.SetSingleLine(true);
            // The TextSize property is in scaled pixels, so both labels follow the user's font
            // scale.
            DateText.TextSize = 18;
            DateText.Text = string.Empty;

            // The two rules added below anchor this label to the right edge and center it
            // vertically. Its 50 px right margin mirrors the date's left margin.
            BackToCurrentDateText = new TextView(context)
            {
                LayoutParameters = (new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent)
                {
                    LeftMargin = 0,
                    RightMargin = 50,
                })
            };
            (BackToCurrentDateText.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentRight);
            (BackToCurrentDateText.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterVertical);
            BackToCurrentDateText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "Fonts/GuardianSans-Light.otf");
            BackToCurrentDateText.SetTextColor(Color.White);
            BackToCurrentDateText.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
            BackToCurrentDateText.SetSingleLine(true);
            BackToCurrentDateText.TextSize = 18;

            // DateText is added first, so BackToCurrentDateText is drawn above it where the two
            // overlap.
            HeaderLayout.AddView(DateText);
            HeaderLayout.AddView(BackToCurrentDateText);
        }
    }
}
