using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Wand.Dialogs;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// Tells that the wand action is not supported; the header icon closes it.
    /// </summary>
    public class WandUnsupportedActionDialog : BaseMvxDailogFragment<WandUnsupportedActionViewModel>
    {
        private ImageView _cancelImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.wand_unsupported_action_dialog, null);
            _cancelImage = view.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            _cancelImage.Click += CancelImage_Click;

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _cancelImage.Click -= CancelImage_Click;
        }

        private void CancelImage_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
