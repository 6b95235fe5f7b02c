/*
 * Fragment for ReportSortingTaskViewModel, placed in MainViewModel's content frame and added to
 * the back stack; it gives BaseSortingTaskView only its layout, through ResId.
 */
using Android.Runtime;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.SortingGate.SortingTask;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.SortingGate.SortingTask
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("ReportSortingTaskView")]
    public class ReportSortingTaskView : BaseSortingTaskView<ReportSortingTaskViewModel>
    {
        protected override int ResId => Resource.Layout.ReportSortingTaskView;
    }
}
