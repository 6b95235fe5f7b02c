/*
 * Builds the group routine event form. The action bar is hidden, the start time picker is limited
 * to time of day, and the view model's delete dialog is bound to CurrentDialogViewModel.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.GroupRoutineEvents;
using Seldetro.Droid.CustomControls.DateTime;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.GroupRoutineEvents
{
    /// <summary>
    /// The form that adds or edits a group routine event, shown over its list in MainViewModel's
    /// content frame; its delete asks for confirmation in a dialog.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("GroupRoutineEventsCreateView")]
    public class GroupRoutineEventsCreateView : DialogHostFragmentView<GroupRoutineEventsCreateViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Skipped when there is no parent activity.
            ParentActivity?.HideActionBarWithoutLock(true);
            var view = this.BindingInflate(Resource.Layout.GroupRoutineEventsCreateView, null);
            // The FindViewById result is used directly, so the layout must contain a start_time
            // picker.
            view.FindViewById<CustomDateTimePickerControl>(Resource.Id.start_time).Mode = DatePickerDisplayMode.TimeOnly;

            var set = this.CreateBindingSet<GroupRoutineEventsCreateView, GroupRoutineEventsCreateViewModel>();
            // Only the delete dialog feeds CurrentDialogViewModel, so it is the only dialog this
            // form shows.
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.DeleteDialogViewModel);
            set.Apply();

            return view;
        }
    }
}
