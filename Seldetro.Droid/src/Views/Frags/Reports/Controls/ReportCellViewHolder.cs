/*
 * Fills a text cell with a report item's display value and title and colors the value with the
 * item's theme color.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Reports;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportCellViewHolder : ReportCellViewHolderBase
    {
        private readonly TextView _valueTextView;
        private readonly TextView _keyTextView;

        public ReportCellViewHolder(View cell)
        {
            _valueTextView = cell.FindViewById<TextView>(Resource.Id.valueText);
            _keyTextView = cell.FindViewById<TextView>(Resource.Id.keyText);
        }

        public override void SetData(ReportCellDataContext reportItem)
        {
            _valueTextView.Text = reportItem.DisplayValue;
            _keyTextView.Text = reportItem.DisplayTitle;

            // The color name is resolved once and reused for both labels.
            var color = AppThemeUtil.GetAppColor(reportItem.ColorName);
            // When RowColor is set, the title is colored as well; otherwise only the value changes
            // color.
            if (reportItem.RowColor)
            {
                _valueTextView.SetTextColor(color);
                _keyTextView.SetTextColor(color);
                return;
            }
            _valueTextView.SetTextColor(color);
        }
    }
}
