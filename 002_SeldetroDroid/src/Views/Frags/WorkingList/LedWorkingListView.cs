using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.WorkingList;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.WorkingList
{
    /// <summary>
    /// LED lightning working lists page of the working list screen.
    /// </summary>
    public class LedWorkingListView : BaseFragmentView<LedWorkingListViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.LedWorkingListView, null);
        }
    }
}
