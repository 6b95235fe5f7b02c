/*
 * RENREVEL tag removal screen: after the base setup it inflates fragment_remove_renrevel with
 * bindings and passes its date picker to the base class. It derives straight from BaseActionView,
 * so it sets up no NFC animation or confirmation dialog and adds no error actions of its own.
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
using Seldetro.Core.ViewModels.EventActions.Tags;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.CustomControls.Dialogs.WorkingList;
using Seldetro.Core.Models.Enums;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.Views.Frags.EventActions.Tags
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("RemoveRenrevelTagActionView")]
    public class RemoveRenrevelTagActionView : BaseActionView<RemoveRenrevelTagActionViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.fragment_remove_renrevel, null);
            // The removeTag_date_picker id is shared with the RFID removal layout.
            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.removeTag_date_picker);

            return _rootView;
        }
    }
}
