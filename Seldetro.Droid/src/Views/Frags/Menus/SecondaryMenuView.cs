/*
 * Base fragment for secondary menus. It inflates a bindable menu layout chosen by the overridable
 * ResId, then, once the view exists, installs the template selector as the list's adapter so that
 * parent and child items render with their own tiles. The adapter shares the fragment's binding
 * context.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.Menus;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using static MvvmCross.Platforms.Android.Binding.BindingContext.MvxBindingContextOwnerExtensions;

namespace Seldetro.Droid.Views.Frags.Menus
{
    public abstract class SecondaryMenuView<T> : BaseFragmentView<T> where T : SecondaryMenuViewModel
    {
        protected virtual int ResId => Resource.Layout.layout_milking_menu;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(ResId, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var listView = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxListView>(Resource.Id.milkingmenu_list);

            // This runs in OnViewCreated because the list only exists after BindingInflate. The
            // cast requires the fragment's BindingContext to be an Android binding context.
            listView.Adapter = new SecondaryMenuItemTemplateSelector(view.Context, (IMvxAndroidBindingContext)BindingContext);
        }
    }
}
