/*
 * Shows the menu screen as a fragment in the main view model's main_frame container, inflating the
 * template menu layout through MvvmCross binding so its controls bind to MenuViewModel. The layout
 * comes from ResId and is inflated in OnCreateView after the base call has run.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.Menus;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross;
using Seldetro.Core.IProviders;
using Seldetro.Core.ViewModels;
using Android.Runtime;
using static MvvmCross.Platforms.Android.Binding.BindingContext.MvxBindingContextOwnerExtensions;
using Seldetro.Droid.Extensions;
using Seldetro.Droid.Helpers;

namespace Seldetro.Droid.Views.Frags.Menus
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_frame, true, popBackStack: MvxPopBackStack.PopUntil)]
    [Register("MenuView")]
    public class MenuView : BaseFragmentView<MenuViewModel>
    {
        protected int ResId { get => Resource.Layout.layout_templatemenu; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // A null parent leaves the inflated view unattached; Android attaches the returned
            // view to the container itself.
            var view = this.BindingInflate(ResId, null);

            return view;
        }
    }
}
