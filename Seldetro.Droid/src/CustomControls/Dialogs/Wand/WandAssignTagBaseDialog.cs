using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Seldetro.Core.ViewModels.Wand.Dialogs;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Assigns the read tag to an animal picked by id. The view model closes it through OnDismiss
    /// after assigning and asks through OnHideKeyboard to close the keyboard; the header icon
    /// closes it without assigning.
    /// </summary>
    public abstract class WandAssignTagBaseDialog<TViewModel> : BaseHeaderDialog<TViewModel> where TViewModel : WandAssignTagBaseViewModel
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _rootView = base.OnCreateView(inflater, container, savedInstanceState);
            ViewModel.OnDismiss += ViewModel_OnDismiss;
            ViewModel.OnHideKeyboard += ViewModel_OnHideKeyboard;
            return _rootView;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ViewModel.OnDismiss -= ViewModel_OnDismiss;
            ViewModel.OnHideKeyboard -= ViewModel_OnHideKeyboard;
            ViewModel.ClearViewModel();
            _rootView = null;
        }

        private void ViewModel_OnDismiss()
        {
            Dismiss();
        }

        private void ViewModel_OnHideKeyboard()
        {
            var inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(_rootView?.WindowToken, 0);
        }
    }
}
