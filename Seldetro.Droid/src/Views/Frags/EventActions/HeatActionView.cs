/*
 * Heat event screen. It inflates the bound heat layout and hands that layout's start date-time
 * picker to the base class through StartDateTimeControl, adding no error mappings of its own.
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
    /// Hosted by MainViewModel in content_frame and pushed onto the back stack. The Java-visible
    /// name comes from the Register attribute as written.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("HeatActionViewModel")]
    public class HeatActionView : BaseActionView<HeatActionViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            
            _rootView = this.BindingInflate(Resource.Layout.fragment_heat, null);
            // Found by the startDateTimeControl id, and null if the layout lacks that id.
            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.startDateTimeControl);
            return _rootView;
        }
    }
}
