/*
 * Shows a centered, title-less dialog bound to WandActionSelectViewModel. The dialog closes either
 * when the header cancel image is tapped or when the view model raises OnDismiss. Both
 * subscriptions are made in OnCreateView and removed in OnDestroyView, so each created view holds
 * exactly one of each.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Wand.Dialogs;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    public class WandActionSelectDialog : BaseMvxDailogFragment<WandActionSelectViewModel>
    {
        private ImageView _cancelActionImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.wand_action_select_dialog, null);
            _cancelActionImage = view.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            _cancelActionImage.Click += CancelActionImage_Click;

            // Subscribing here lets the view model close the dialog itself, for example after an
            // action is chosen.
            ViewModel.OnDismiss += ViewModel_OnDismiss;
            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _cancelActionImage.Click -= CancelActionImage_Click;
            // Removing the view model handler keeps the view model from calling Dismiss on a
            // fragment whose view is gone.
            ViewModel.OnDismiss -= ViewModel_OnDismiss;
        }

        private void ViewModel_OnDismiss()
        {
            Dismiss();
        }

        private void CancelActionImage_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
