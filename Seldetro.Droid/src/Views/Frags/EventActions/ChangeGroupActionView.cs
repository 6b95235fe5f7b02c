using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    /// <summary>
    /// Change-group screen: the event date and the group the animal moves to. The date picker is
    /// handed to the base class.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("ChangeGroupActionView")]
    public class ChangeGroupActionView : BaseActionView<ChangeGroupActionViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return InflateWithDatePicker(Resource.Layout.ChangeGroupActionView, Resource.Id.changeGroup_date_picker);
        }
    }
}
