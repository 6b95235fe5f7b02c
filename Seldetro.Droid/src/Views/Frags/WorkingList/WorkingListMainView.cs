/*
 * Shows the working-list main screen and binds its title and a delete-dialog view model from
 * WorkingListMainViewModel. When the bound dialog view model changes to one with a nonzero task
 * id, any open delete dialog is dismissed and a new one is shown for it.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.WorkingList;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using Seldetro.Droid.CustomControls.Dialogs.WorkingList;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.WorkingList
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_content, addToBackStack: false)]
    [Android.Runtime.Register(nameof(WorkingListMainView))]
    public class WorkingListMainView : BaseFragmentView<WorkingListMainViewModel>
    {
        private View _rootView;

        private DeleteDialog _deleteDialog;
        private DeleteDialogViewModel _deleteDialogViewModel;

        /// <summary>
        /// The <see cref="DeleteDialogViewModel"/> setter.
        /// It reacts to a change of <see cref="WorkingListMainViewModel"/>.DeleteDialogViewModel and shows the dialog. 
        /// </summary>
        public DeleteDialogViewModel DeleteDialogViewModel
        {
            get => _deleteDialogViewModel;
            set
            {
                _deleteDialogViewModel = value;
                // A null view model or a task id of zero shows nothing and leaves an open dialog
                // in place. The value is still stored, so the getter returns it.
                if (_deleteDialogViewModel == null || _deleteDialogViewModel.TaskId == 0)
                    return;

                _deleteDialog?.Dismiss();
                _deleteDialog = new DeleteDialog {ViewModel = _deleteDialogViewModel};
                // Each dialog is shown in its own transaction under the fixed tag
                // deleteWorkingListDialog.
                _deleteDialog.Show(FragmentManager.BeginTransaction(), "deleteWorkingListDialog");
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            ParentActivity.HideActionBar(false);
            // The layout is inflated through MvvmCross before BindViewModel applies the code
            // bindings.
            _rootView = this.BindingInflate(Resource.Layout.working_list_main_view_layout, null);
            BindViewModel();

            return _rootView;
        }

        public override void OnDestroy()
        {
            ParentActivity.HideActionBar(false);
            base.OnDestroy();
        }

        private void BindViewModel()
        {
            var bindingSet = this.CreateBindingSet<WorkingListMainView, WorkingListMainViewModel>();
            // This binding routes every view-model change of DeleteDialogViewModel through the
            // setter above.
            bindingSet.Bind(this).For(v => v.DeleteDialogViewModel).To(vm => vm.DeleteDialogViewModel);
            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title);
            bindingSet.Apply();
        }
    }
}
