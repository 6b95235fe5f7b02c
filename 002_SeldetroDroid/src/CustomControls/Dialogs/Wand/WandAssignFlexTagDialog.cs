using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Seldetro.Core.ViewModels.Wand.Dialogs;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Assigns the read flex tag to an animal picked by id. The view model closes it through
    /// OnDismiss after assigning and asks through OnHideKeyboard to close the keyboard; the header
    /// icon closes it without assigning.
    /// </summary>
    public class WandAssignFlexTagDialog : BaseMvxDailogFragment<WandAssignFlexTagViewModel>
    {
        private View _rootView;
        private ImageView _cancelImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            _rootView = this.BindingInflate(Resource.Layout.wand_assign_flex_tag_dialog, null);
            _cancelImage = _rootView.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            _cancelImage.Click += CancelImage_Click;

            ViewModel.OnDismiss += ViewModel_OnDismiss;
            ViewModel.OnHideKeyboard += ViewModel_OnHideKeyboard;
            return _rootView;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _cancelImage.Click -= CancelImage_Click;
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

        private void CancelImage_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
