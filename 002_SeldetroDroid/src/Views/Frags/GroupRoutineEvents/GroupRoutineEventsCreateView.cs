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
    /// The form that adds or edits a group routine event, shown over its list in MainViewModel's
    /// content frame.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("GroupRoutineEventsCreateView")]
    public class GroupRoutineEventsCreateView : BaseFragmentView<GroupRoutineEventsCreateViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity?.HideActionBarWithoutLock(true);
            return this.BindingInflate(Resource.Layout.GroupRoutineEventsCreateView, null);
        }
    }
}
