/*
 * Gives dialog fragments a common shell. Subclasses name their layout through ResId, and this
 * class inflates it with binding support, removes the title bar, centres the window and wires the
 * header's cancel image. The layout must contain header_cancel_image, because its click handler is
 * attached directly. Closing through the image goes through the virtual OnCancel, so subclasses
 * can change what cancelling does.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace Seldetro.Droid.CustomControls.Dialogs
{
    /// <summary>
    /// A centred dialog without a title, bound to the layout named by ResId; the icon in its header
    /// closes it (OnCancel).
    /// </summary>
    public abstract class BaseHeaderDialog<TViewModel> : BaseMvxDailogFragment<TViewModel> where TViewModel : MvxViewModel
    {
        private ImageView _cancelImage;

        protected abstract int ResId { get; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Window features are requested here, before the view is returned and the dialog's
            // content is set.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            // Inflated with MvvmCross binding, so the layout's bindings resolve against this
            // dialog's view model.
            var view = this.BindingInflate(ResId, null);
            _cancelImage = view.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            _cancelImage.Click += CancelImage_Click;

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Detaching pairs with the attach in OnCreateView, since each creation of the view
            // adds a new subscription.
            _cancelImage.Click -= CancelImage_Click;
        }

        protected virtual void OnCancel()
        {
            Dismiss();
        }

        private void CancelImage_Click(object sender, System.EventArgs e)
        {
            OnCancel();
        }
    }
}
