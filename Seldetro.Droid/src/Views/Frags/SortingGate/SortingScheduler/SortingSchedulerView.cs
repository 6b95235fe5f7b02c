using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.SortingGate.SortingScheduler;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.SortingGate.SortingScheduler
{
    /// <summary>
    /// The sorting gate's week under its header (the week's dates, and a way back to the current
    /// week); a shift row opens the shift dialog the view model hands over.
    /// A side-menu screen: the root of the content frame, off the back stack, as the Dashboard.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    [Register("SortingSchedulerView")]
    public class SortingSchedulerView : DialogHostFragmentView<SortingSchedulerViewModel>
    {
        private ScheduleCustomHeader _header;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.SortingSchedulerView, null);
            _header = new ScheduleCustomHeader(Context);
            _header.BackToCurrentDateText.Text = ViewModel.TextSource["SortingScheduler_Today"];
            view.FindViewById<LinearLayout>(Resource.Id.schedule_Layout).AddView(_header.HeaderLayout, 0, _header.HeaderLayout.LayoutParameters);

            var set = this.CreateBindingSet<SortingSchedulerView, SortingSchedulerViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Bind(_header.DateText).For(v => v.Text).To(vm => vm.WeekTitle);
            set.Bind(_header.BackToCurrentDateText).For("Click").To(vm => vm.CurrentWeekCommand);
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.CurrentDialogViewModel);
            set.Apply();

            return view;
        }
    }
}
