using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.WorkingList;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using Seldetro.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.WorkingList
{
    /// <summary>
    /// LED lightning working lists page of the working list screen.
    /// </summary>
    public class LedWorkingListView : BaseFragmentView<LedWorkingListViewModel>
    {
        private MvxDialogFragment _deleteDialog;
        private DeleteDialogViewModel _deleteDialogViewModel;

        /// <summary>
        /// Set from the view model when a task's delete is tapped: shows the confirmation.
        /// </summary>
        public DeleteDialogViewModel DeleteDialogViewModel
        {
            get => _deleteDialogViewModel;
            set
            {
                _deleteDialogViewModel = value;
                if (_deleteDialogViewModel != null)
                    _deleteDialog = ViewFactory.ReplaceDialogView(_deleteDialog, _deleteDialogViewModel, FragmentManager);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.LedWorkingListView, null);

            var set = this.CreateBindingSet<LedWorkingListView, LedWorkingListViewModel>();
            set.Bind(this).For(v => v.DeleteDialogViewModel).To(vm => vm.DeleteDialogViewModel);
            set.Apply();

            return view;
        }
    }
}
