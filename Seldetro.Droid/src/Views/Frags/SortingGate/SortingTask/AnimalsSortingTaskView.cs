/*
 * Fragment for AnimalsSortingTaskViewModel, placed in MainViewModel's content frame and added to
 * the back stack; it gives BaseSortingTaskView nothing but its layout, through ResId.
 */
using Android.Runtime;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.SortingGate.SortingTask;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.SortingGate.SortingTask
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("AnimalsSortingTaskView")]
    public class AnimalsSortingTaskView : BaseSortingTaskView<AnimalsSortingTaskViewModel>
    {
        protected override int ResId => Resource.Layout.AnimalsSortingTaskView;
    }
}
