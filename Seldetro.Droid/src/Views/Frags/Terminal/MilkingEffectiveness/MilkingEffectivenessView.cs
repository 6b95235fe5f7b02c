/*
 * Shows the milking effectiveness screen. It inflates the bound layout, calls the parent
 * activity's HideActionBar with false and paints a gradient background on the root. It then binds
 * the fragment's Title to the view model's Title.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness;
using Seldetro.Droid.Utiles;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.Terminal.MilkingEffectiveness
{
    /// <summary>
    /// Hosts the fragment in the MainViewModel activity's content_frame, with all transition values
    /// set to none.
    /// </summary>
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame, false,
        Android.Support.V4.App.FragmentTransaction.TransitFragmentNone,
        Android.Support.V4.App.FragmentTransaction.TransitFragmentNone,
        Android.Support.V4.App.FragmentTransaction.TransitFragmentNone,
        Android.Support.V4.App.FragmentTransaction.TransitNone,
        Android.Support.V4.App.FragmentTransaction.TransitNone,
        null, false, null, "",MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.No)]
    public class MilkingEffectivenessView : BaseFragmentView<MilkingEffectivenessViewModel>
    {
        private View _rootView;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _rootView = this.BindingInflate(Resource.Layout.layout_milking_effectiveness, null);
            ParentActivity.HideActionBar(false);
            // The gradient is applied to the inflated root, so this call must follow
            // BindingInflate.
            AppThemeUtil.AddGradientBackGround(_rootView);
            BindViewModel();
            return _rootView;
        }

        private void BindViewModel()
        {
            // The binding set is typed to this fragment and its view model. Apply must run for the
            // Title binding to take effect, and it runs once, from OnCreateView.
            var set = this.CreateBindingSet<MilkingEffectivenessView, MilkingEffectivenessViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Apply();
        }
    }
}
