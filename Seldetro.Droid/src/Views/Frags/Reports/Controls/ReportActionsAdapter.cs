/*
 * Builds every action cell from one fixed layout and decides for each cell whether its separator
 * shows. GetView stores the position in _position and then hands off to the base. GetBindableView
 * reads that stored position, so the item at position 0 gets its separator removed.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Reports.Client;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Collections.Generic;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportActionsAdapter : MvxAdapterWithChangedEvent
    {
        private readonly Dictionary<int, ReportActionViewHolder> _views = new Dictionary<int, ReportActionViewHolder>();
        private int _position;

        public ReportActionsAdapter(Context context)
            : base(context)
        {
        }

        public ReportActionsAdapter(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            var reportActionItem = dataContext as ReportActionItem;
            // Passing null instead of convertView inflates a new view each time, so the view
            // holder is built over a fresh cell.
            var view = base.GetBindableView(null, dataContext, parent, Resource.Layout.report_action_item);
            var viewHolder = new ReportActionViewHolder(view);
            if (reportActionItem != null)
            {
                viewHolder.SetData(reportActionItem, _position == 0);
            }
            // Width 0 with weight 1 makes every action take an equal share of a horizontal
            // parent's width. For example, three actions each get a third.
            view.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1);
            return view;
        }

        protected override View GetView(int position, View convertView, ViewGroup parent, int templateId)
        {
            // The position is kept here because GetBindableView receives no position of its own.
            _position = position;
            return base.GetView(position, convertView, parent, templateId);
        }
    }
}
