/*
 * Common base that lets text and image cell holders be filled through one SetData call.
 */
using Android.Views;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public abstract class ReportCellViewHolderBase
    {
        public abstract void SetData(ReportCellDataContext reportItem);
    }
}
