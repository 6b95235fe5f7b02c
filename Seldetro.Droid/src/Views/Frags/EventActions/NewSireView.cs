/*
 * Presents the new-sire screen as a fragment in the main view model's middle side panel. It
 * inflates the view_new_sire layout with bindings against NewSireViewModel and keeps a reference
 * to the root view.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.middleSidePanelContainer, true)]
    [Register("NewSireView")]
    public class NewSireView :
        BaseActionView<NewSireViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.view_new_sire, null);

            return _rootView;
        }
    }
}
