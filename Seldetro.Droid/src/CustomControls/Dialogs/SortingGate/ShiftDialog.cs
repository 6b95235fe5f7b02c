using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.SortingGate.SortingScheduler;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.SortingGate
{
    /// <summary>
    /// The sorting tasks of a shift. The view model closes it through NeedToCloseDialog; the header
    /// icon closes it too.
    /// </summary>
    public class ShiftDialog : BaseHeaderDialog<ShiftDialogViewModel>
    {
        protected override int ResId => Resource.Layout.sorting_shift_dialog_layout;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var set = this.CreateBindingSet<ShiftDialog, ShiftDialogViewModel>();
            set.Bind(this).For(v => v.NeedToCloseDialog).To(vm => vm.NeedToCloseDialog);
            set.Apply();

            return view;
        }
    }
}
