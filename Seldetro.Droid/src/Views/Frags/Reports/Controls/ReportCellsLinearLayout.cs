/*
 * Linear layout, inflatable from XML, whose bound report cells are rendered through a
 * ReportCellsAdapter supplied at construction.
 */
using Android.Content;
using Android.Util;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportCellsLinearLayout : MvxLinearLayout
    {
        public ReportCellsLinearLayout(Context context, IAttributeSet attrs)
            : base(context, attrs, new ReportCellsAdapter(context))
        {
        }
    }
}
