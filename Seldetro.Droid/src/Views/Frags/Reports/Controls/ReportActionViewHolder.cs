/*
 * Wraps an inflated action cell and looks up its separator view once, at construction. SetData
 * then collapses the separator with Gone, which frees its layout space, or shows it again.
 */
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Reports.Client;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportActionViewHolder
    {
        private readonly View _separator;

        public ReportActionViewHolder(View cell)
        {
            Cell = cell;

            _separator = cell.FindViewById<View>(Resource.Id.separator);
        }

        public View Cell { get; }

        public void SetData(ReportActionItem actionItem, bool removeSeparator)
        {
            _separator.Visibility = removeSeparator ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
