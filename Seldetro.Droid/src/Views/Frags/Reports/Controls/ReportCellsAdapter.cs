/*
 * Renders report cells in two layouts. Cells whose meta type is Image get the image layout and a
 * ReportImageCellViewHolder; all other cells get the plain column layout and a
 * ReportCellViewHolder. GetItemViewType makes the same Image test, so the list keeps the two kinds
 * of views apart. GetBindableView fills the chosen holder and sizes the cell by its Width weight,
 * and GetView hides the separator of the first cell.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Enums;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportCellsAdapter : MvxAdapterWithChangedEvent
    {
        public ReportCellsAdapter(Context context) : base(context)
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java peer of this adapter.
        /// </summary>
        public ReportCellsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            View view;
            ReportCellViewHolderBase viewHolder;

            var cellDataContext = dataContext as ReportCellDataContext;
            if (cellDataContext != null && cellDataContext.MobileMetaType.HasValue &&
                cellDataContext.MobileMetaType.Value == MobileColumnMetaType.Image)
            {
                view = base.GetBindableView(null, dataContext, parent, Resource.Layout.item_column_image);
                viewHolder = new ReportImageCellViewHolder(view);
            }

            else
            {
                view = base.GetBindableView(null, dataContext, parent, Resource.Layout.item_column);
                viewHolder = new ReportCellViewHolder(view);
            }

            if (cellDataContext != null)
            {
                viewHolder.SetData(cellDataContext);

                // A zero width with a weight lets the parent LinearLayout share out its width by
                // ratio: cells weighted 1 and 3 get a quarter and three quarters.
                var width = cellDataContext.Width;
                view.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, width);
            }

            return view;
        }

        protected override View GetView(int position, View convertView, ViewGroup parent, int templateId)
        {
            var view = base.GetView(position, convertView, parent, templateId);
            // Both layouts must contain a separator view, or FindViewById returns null here; only
            // the cell at position 0 has its separator hidden.
            if (position == 0)
            {
                var separator = view.FindViewById(Resource.Id.separator);
                separator.Visibility = ViewStates.Gone;
            }

            return view;
        }

        public override int ViewTypeCount => 2;

        public override int GetItemViewType(int position)
        {
            // This test must match the layout choice in GetBindableView, and the returned value
            // must stay below ViewTypeCount of 2.
            if (GetRawItem(position) is ReportCellDataContext cellDataContext && cellDataContext.MobileMetaType.HasValue &&
                cellDataContext.MobileMetaType.Value == MobileColumnMetaType.Image)
                return 1;

            return 0;
        }
    }
}
