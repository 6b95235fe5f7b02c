/*
 * Group list in MainViewModel's content frame. It only supplies its layout to the shared report
 * list base.
 */
using Android.Runtime;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.AnimalList;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.AnimalList
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    [Register("GroupListView")]
    public class GroupListView : BaseReportListFragment<GroupListViewModel>
    {
        protected override int ResId => Resource.Layout.GroupListView;
    }
}
