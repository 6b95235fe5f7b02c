/*
 * Presents the unsort action screen as a fragment in the main view model's middle side panel. It
 * inflates the bound layout and hands the start date-time picker to the inherited
 * StartDateTimeControl property.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using Seldetro.Droid.CustomControls.DateTime;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.middleSidePanelContainer, true)]
    [Register("UnsortActionView")]
    public class UnsortActionView :
        BaseActionView<UnsortActionViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.view_unsort_action, null);

            // Assigned after inflation because the picker only exists once the layout has been
            // inflated.
            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.StartDateTimePickerControl);

            return _rootView;
        }
    }
}
