/*
 * Fills an image cell with a report item's title and an icon resolved from its icon name.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Reports;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportImageCellViewHolder : ReportCellViewHolderBase
    {
        private readonly ImageView _valueImageView;
        private readonly TextView _keyTextView;

        public ReportImageCellViewHolder(View cell)
        {
            _valueImageView = cell.FindViewById<ImageView>(Resource.Id.valueImage);
            _keyTextView = cell.FindViewById<TextView>(Resource.Id.keyText);
        }

        public override void SetData(ReportCellDataContext reportItem)
        {
            _keyTextView.Text = reportItem.DisplayTitle;
            // The color only ever reaches the title, and only when RowColor is set; the image
            // itself is never tinted.
            var color = AppThemeUtil.GetAppColor(reportItem.ColorName);
            if (reportItem.RowColor)
            {
                _keyTextView.SetTextColor(color);
            }
            var imageId = AppThemeUtil.GetIconIdentifier(reportItem.IconName);
            // A zero identifier clears the image instead of leaving whatever icon the view showed
            // before.
            if (imageId == 0)
            {
                _valueImageView.SetImageDrawable(null);
            }
            else
            {
                _valueImageView.SetImageResource(imageId);
            }
        }
    }
}
