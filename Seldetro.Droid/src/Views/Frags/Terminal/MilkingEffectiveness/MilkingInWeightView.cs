/*
 * Shows the milking-in-weight screen by inflating its bound layout. The fragment has no code of
 * its own beyond inflation, so whatever the screen shows comes from bindings declared in the
 * layout against MilkingInWeightViewModel.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Terminal.MilkingEffectiveness
{
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame, false,
        Android.Support.V4.App.FragmentTransaction.TransitFragmentNone,
        Android.Support.V4.App.FragmentTransaction.TransitFragmentNone,
        Android.Support.V4.App.FragmentTransaction.TransitFragmentNone,
        Android.Support.V4.App.FragmentTransaction.TransitNone,
        Android.Support.V4.App.FragmentTransaction.TransitNone,
        null, false, null, "", MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.No)]
    public class MilkingInWeightView : BaseFragmentView<MilkingInWeightViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The view comes from BindingInflate rather than from the base call, so the layout is
            // bound to this fragment's binding context. A null root means the inflated view is not
            // attached to a parent here.
            _rootView = this.BindingInflate(Resource.Layout.layout_milking_in_weight, null);

            return _rootView;
        }   
    }
}
