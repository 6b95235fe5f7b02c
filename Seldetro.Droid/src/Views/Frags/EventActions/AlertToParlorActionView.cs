/*
 * Parlor alert screen: the base OnCreateView runs first and its result is discarded. The bound
 * fragment_alert_to_parlor layout is inflated afterwards and is what the fragment shows, and its
 * date picker is exposed to the base class.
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
    /// <summary>
    /// Parlor alert screen, shown in the main content frame. The date picker is handed to the base
    /// class.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("AlertToParlorActionView")]
    public class AlertToParlorActionView : BaseActionView<AlertToParlorActionViewModel>
    {
        /// <summary>
        /// Holds the layout from the latest OnCreateView and is replaced on each call.
        /// </summary>
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            
            _rootView = this.BindingInflate(Resource.Layout.fragment_alert_to_parlor, null);
            // This layout reuses the changedTag_date_picker id from the tag-change layouts. If the
            // id is missing, FindViewById returns null and StartDateTimeControl is left null.
            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.changedTag_date_picker);
            return _rootView;
        }
    }
}
