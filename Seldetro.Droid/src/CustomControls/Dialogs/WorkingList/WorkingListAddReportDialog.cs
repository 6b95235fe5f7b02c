/*
 * Shows a centered, title-less dialog for adding reports, bound to WorkingListAddReportViewModel
 * typed over WorkingListCreateViewModel. The cancel button dismisses the dialog directly. The
 * apply button only runs ApplyCommand and leaves closing to the view model's OnDismiss event.
 * Every subscription made in OnCreateView is undone in OnDestroyView, so a recreated view never
 * stacks handlers.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.WorkingList;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.WorkingList
{
    public class WorkingListAddReportDialog : BaseMvxDailogFragment<WorkingListAddReportViewModel<WorkingListCreateViewModel>>
    {
        private Button _cancelButton;
        private Button _applyButton;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.working_list_add_reports, null);

            _cancelButton = view.FindViewById<Button>(Resource.Id.add_report_dialog_cancel_button);
            _cancelButton.Click += CancelButton_Click;

            _applyButton = view.FindViewById<Button>(Resource.Id.add_report_dialog_apply_button);
            _applyButton.Click += ApplyButton_Click;

            // OnDismiss lets the view model close the dialog once applying has finished on its
            // side.
            ViewModel.OnDismiss += ViewModel_OnDismiss;

            return view;
        }

        public override void OnDestroyView()
        {
            _cancelButton.Click -= CancelButton_Click;
            _applyButton.Click -= ApplyButton_Click;
            // The view model handler is removed before base.OnDestroyView, so a later OnDismiss no
            // longer reaches this fragment.
            ViewModel.OnDismiss -= ViewModel_OnDismiss;
            base.OnDestroyView();
        }

        private void ViewModel_OnDismiss()
        {
            Dismiss();
        }

        /// <summary>
        /// ApplyButton_Click does not dismiss on its own, so the dialog stays open unless the view
        /// model raises OnDismiss.
        /// </summary>
        private void ApplyButton_Click(object sender, System.EventArgs e)
        {
            ViewModel.ApplyCommand.Execute();
        }

        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
