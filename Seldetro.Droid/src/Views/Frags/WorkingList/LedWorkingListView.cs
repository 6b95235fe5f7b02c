using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.WorkingList;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.WorkingList
{
    /// <summary>
    /// LED lightning working lists page of the working list screen.
    /// </summary>
    public class LedWorkingListView : DialogHostFragmentView<LedWorkingListViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.LedWorkingListView, null);

            // A task's delete sets the view model's DeleteDialogViewModel: the confirmation.
            var set = this.CreateBindingSet<LedWorkingListView, LedWorkingListViewModel>();
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.DeleteDialogViewModel);
            set.Apply();

            return view;
        }
    }
}
