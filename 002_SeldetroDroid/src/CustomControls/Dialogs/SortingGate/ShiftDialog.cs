using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.SortingGate.SortingScheduler;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.SortingGate
{
    /// <summary>
    /// The sorting tasks of a shift. The view model closes it through NeedToCloseDialog; the header
    /// icon closes it too.
    /// </summary>
    public class ShiftDialog : BaseMvxDailogFragment<ShiftDialogViewModel>
    {
        private ImageView _cancelImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetGravity(GravityFlags.Center);

            var view = this.BindingInflate(Resource.Layout.sorting_shift_dialog_layout, null);
            _cancelImage = view.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            _cancelImage.Click += CancelImage_Click;

            var set = this.CreateBindingSet<ShiftDialog, ShiftDialogViewModel>();
            set.Bind(this).For(v => v.NeedToCloseDialog).To(vm => vm.NeedToCloseDialog);
            set.Apply();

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
