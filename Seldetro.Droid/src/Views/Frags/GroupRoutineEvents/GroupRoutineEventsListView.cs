using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.GroupRoutineEvents;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.GroupRoutineEvents
{
    /// <summary>
    /// The group routine events of the settings, shown in MainViewModel's content frame; a row
    /// opens its edit form.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("GroupRoutineEventsListView")]
    public class GroupRoutineEventsListView : BaseFragmentView<GroupRoutineEventsListViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity?.HideActionBarWithoutLock(true);
            return this.BindingInflate(Resource.Layout.GroupRoutineEventsListView, null);
        }
    }
}
