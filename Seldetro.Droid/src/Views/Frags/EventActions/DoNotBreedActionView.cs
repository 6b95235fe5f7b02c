using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    /// <summary>
    /// Do-not-breed screen: the start date and the optional end date, which can be cleared. The
    /// start date picker is handed to the base class.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("DoNotBreedActionView")]
    public class DoNotBreedActionView : BaseActionView<DoNotBreedActionViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return InflateWithDatePicker(Resource.Layout.DoNotBreedActionView, Resource.Id.donNotBreed_start_date_picker);
        }
    }
}
