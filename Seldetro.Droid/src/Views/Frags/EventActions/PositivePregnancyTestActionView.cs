/*
 * Positive pregnancy test screen. It inflates fragment_positive_pregnancy_test with bindings and
 * passes its start date-time picker to the base class through StartDateTimeControl, with no extra
 * error mappings.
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
using Seldetro.Droid.CustomControls.DateTime;
using MvvmCross.UI;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("PositivePregnancyTestActionView")]
    public class PositivePregnancyTestActionView : BaseActionView<PositivePregnancyTestActionViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Only the side effects of the base call matter, because the view returned below
            // replaces its result.
            base.OnCreateView(inflater, container, savedInstanceState);
            
            _rootView = this.BindingInflate(Resource.Layout.fragment_positive_pregnancy_test, null);
            // Found by the startDateTimeControl id. The assignment happens after the base call, so
            // the base sees the picker only from this point on.
            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.startDateTimeControl);
            return _rootView;
        }
    }
}
