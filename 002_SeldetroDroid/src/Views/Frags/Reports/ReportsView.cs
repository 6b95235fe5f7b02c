using Android.Runtime;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Reports;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Reports
{
    /// <summary>
    /// A single report: opened from the Dashboard or the reports browser, and shown as a page,
    /// e.g. the report tab of the expected calving screen.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("ReportsView")]
    public class ReportsView : BaseReportSingleFragment<ReportsViewModel>
    {
        protected override int ResId => Resource.Layout.ReportsView;
    }
}
