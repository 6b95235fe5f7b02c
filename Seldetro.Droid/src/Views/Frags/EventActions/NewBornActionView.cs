/*
 * New-born event screen. It only inflates its bound layout, and unlike the heat and pregnancy test
 * screens it sets no StartDateTimeControl and adds no error mappings.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using Seldetro.Droid.Utiles;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Seldetro.Droid.CustomControls;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("NewBornActionView")]
    public class NewBornActionView : BaseActionView<NewBornActionViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            
            // Inflated with no parent, so the layout's root layout parameters are not resolved
            // against container, and the bound view is returned as the fragment's view.
            _rootView = this.BindingInflate(Resource.Layout.fragment_new_born_action, null);
            
            return _rootView;
        }
    }
}
