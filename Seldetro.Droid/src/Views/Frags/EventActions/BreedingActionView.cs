using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    /// <summary>
    /// Breeding screen, new or edited from the cow card, with the sire picked from the farm's sire
    /// list. The date picker is handed to the base class.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("BreedingActionView")]
    public class BreedingActionView : BaseActionView<BreedingActionViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = InflateWithDatePicker(Resource.Layout.BreedingActionView, Resource.Id.breeding_date_picker);
            // The sire button opens or closes the menu (add a new bull, manage the sire list).
            var sireMenu = view.FindViewById(Resource.Id.sire_menu);
            view.FindViewById(Resource.Id.open_sire_btn).Click += (sender, args) =>
                sireMenu.Visibility = sireMenu.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
            return view;
        }
    }
}
