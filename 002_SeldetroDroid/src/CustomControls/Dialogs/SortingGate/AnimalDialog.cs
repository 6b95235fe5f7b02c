using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.SortingGate.SortingReport;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.SortingGate
{
    /// <summary>
    /// An animal of the sorting report; the header icon closes it.
    /// </summary>
    public class AnimalDialog : BaseMvxDailogFragment<AnimalDialogViewModel>
    {
        private ImageView _cancelImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.sorting_report_animal_dialog_layout, null);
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
