using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Wand.Dialogs;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.Wand
{
    /// <summary>
    /// One wand result, shown until the header icon closes it.
    /// </summary>
    public class WandResultItemDialog : BaseMvxDailogFragment<WandResultItemDialogViewModel>
    {
        private ImageView _cancelImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.wand_result_item_dialog, null);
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
