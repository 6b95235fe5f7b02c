/*
 * Adapter for a mixed list of report headers and teasers that picks a row layout from each item's
 * runtime type.
 */
using Android.Content;
using Android.Views;
using Seldetro.Core.Models.Reports;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportBrowserAdapter : MvxAdapterWithChangedEvent
    {
        public ReportBrowserAdapter(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Headers map to view type 0 and every other item to 1, which matches the ViewTypeCount of
        /// 2.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return GetRawItem(position) is ReportHeaderModel
                ? 0 : 1;
        }

        public override int ViewTypeCount => 2;

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // Items that are neither headers nor teasers keep the templateId they were given.
            if (dataContext is ReportHeaderModel)
            {
                templateId = Resource.Layout.report_browser_header_row;
            }
            else if (dataContext is ReportTeaserModel)
            {
                templateId = Resource.Layout.report_browser_teaser_row;
            }

            return base.GetBindableView(convertView, dataContext, parent, templateId);
        }
    }
}
