/*
 * Shows a centered, title-less dialog for adding animals, bound to WorkingListAddAnimalsViewModel
 * typed over WorkingListCreateViewModel. The apply button only runs ApplyCommand, and the dialog
 * closes when the view model raises OnDismiss. The cancel button dismisses it directly. The soft
 * keyboard tied to the animal search box is hidden when the root view is touched or when the view
 * model raises OnHideKeyboard. All handlers are removed in OnDestroyView.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Seldetro.Core.ViewModels.WorkingList;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.WorkingList
{
    public class WorkingListAddAnimalsDialog : BaseMvxDailogFragment<WorkingListAddAnimalsViewModel<WorkingListCreateViewModel>>
    {
        private Button _cancelButton;
        private Button _applyButton;

        /// <summary>
        /// The search box's window token is used to hide the keyboard, so HideKeyboard needs this
        /// field set by OnCreateView.
        /// </summary>
        private CustomAutoCompleteTextView _animalSearchBox;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var window = Dialog.Window;
            window.RequestFeature(WindowFeatures.NoTitle);
            window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.working_list_add_animals, null);

            _cancelButton = view.FindViewById<Button>(Resource.Id.add_animals_dialog_cancel_button);
            _cancelButton.Click += CancelButton_Click;

            _applyButton = view.FindViewById<Button>(Resource.Id.add_animals_dialog_apply_button);
            _applyButton.Click += ApplyButton_Click;

            _animalSearchBox = view.FindViewById<CustomAutoCompleteTextView>(Resource.Id.dropdown_animal_search_box);

            ViewModel.OnDismiss += ViewModel_OnDismiss;
            // Touching the root view, outside the search box, hides the keyboard.
            view.Touch += View_Touch;
            return view;
        }

        /// <summary>
        /// OnHideKeyboard is subscribed once the view model is set, not in OnCreateView, and it is
        /// removed again in OnDestroyView.
        /// </summary>
        public override void OnViewModelSet()
        {
            ViewModel.OnHideKeyboard += ViewModel_SelectedItemChanged;
            base.OnViewModelSet();
        }

        private  void ViewModel_SelectedItemChanged()
        {
            HideKeyboard();
        }

        private void View_Touch(object sender, View.TouchEventArgs e)
        {
            HideKeyboard();
        }

        /// <summary>
        /// HideKeyboard asks the InputMethodManager to hide the keyboard for the search box's
        /// window, with no extra flags.
        /// </summary>
        private void HideKeyboard()
        {
            var inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(_animalSearchBox.WindowToken, 0);
        }

        private void ViewModel_OnDismiss()
        {
            Dismiss();
        }

        public override void OnDestroyView()
        {
            _cancelButton.Click -= CancelButton_Click;
            _applyButton.Click -= ApplyButton_Click;
            ViewModel.OnDismiss -= ViewModel_OnDismiss;
            ViewModel.OnHideKeyboard -= ViewModel_SelectedItemChanged;
            base.OnDestroyView();
        }

        /// <summary>
        /// Apply does not dismiss the dialog here. Closing is left to the view model through
        /// OnDismiss.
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
