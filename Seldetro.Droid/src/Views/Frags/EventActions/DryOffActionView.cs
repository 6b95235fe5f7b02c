using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    /// <summary>
    /// Dry-off screen: the event date and the group the cow moves to. The date picker is handed to
    /// the base class.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("DryOffActionView")]
    public class DryOffActionView : BaseActionView<DryOffActionViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return InflateWithDatePicker(Resource.Layout.DryOffActionView, Resource.Id.dryOff_date_picker);
        }
    }
}
