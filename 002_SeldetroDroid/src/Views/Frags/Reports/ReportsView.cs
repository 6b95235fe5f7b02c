using Seldetro.Core.ViewModels.Reports;

namespace Seldetro.Droid.Views.Frags.Reports
{
    /// <summary>
    /// A single report shown as a page, e.g. the report tab of the expected calving screen.
    /// </summary>
    public class ReportsView : BaseReportSingleFragment<ReportsViewModel>
    {
        protected override int ResId => Resource.Layout.ReportsView;
    }
}
